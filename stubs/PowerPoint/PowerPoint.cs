// Stand-in for PowerPoint and its interop assembly, which no package serves here: PowerPoint is a
// host program and is not rebuilt. It only keeps the opened file and the current slide, so that
// the toolbar's PowerPoint code can run; nothing is opened or shown.

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public interface Application
    {
        MsoTriState Visible { get; set; }
        Presentations Presentations { get; }
    }

    public class ApplicationClass : Application
    {
        private readonly Presentations presentations = new Presentations();

        public MsoTriState Visible { get; set; }

        public Presentations Presentations
        {
            get { return presentations; }
        }
    }

    public class Presentations
    {
        public Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
        {
            return new Presentation(fileName);
        }
    }

    public class Presentation
    {
        public Presentation(string fileName)
        {
            FullName = fileName;
            SlideShowSettings = new SlideShowSettings(this);
        }

        public string FullName { get; private set; }

        public SlideShowSettings SlideShowSettings { get; private set; }

        /// <summary>Null until the show is run.</summary>
        public SlideShowWindow SlideShowWindow { get; internal set; }
    }

    public class SlideShowSettings
    {
        private readonly Presentation presentation;

        internal SlideShowSettings(Presentation presentation)
        {
            this.presentation = presentation;
        }

        /// <summary>Starts the show at the first slide.</summary>
        public SlideShowWindow Run()
        {
            presentation.SlideShowWindow = new SlideShowWindow();
            return presentation.SlideShowWindow;
        }
    }

    public class SlideShowWindow
    {
        private readonly SlideShowView view = new SlideShowView();

        public SlideShowView View
        {
            get { return view; }
        }
    }

    public class SlideShowView
    {
        private int position = 1;

        /// <summary>The current slide, from 1.</summary>
        public int CurrentShowPosition
        {
            get { return position; }
        }

        public void Next()
        {
            position++;
        }

        /// <summary>Stays at the first slide.</summary>
        public void Previous()
        {
            if (position > 1) position--;
        }
    }
}
