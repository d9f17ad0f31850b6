using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Ink;

namespace SelviNia
{
    /// <summary>
    /// Undo and redo of the changes to one stroke collection.
    /// </summary>
    public class CommandStack
    {
        private readonly Stack<CommandItem> _undoStack = new Stack<CommandItem>();
        private readonly Stack<CommandItem> _redoStack = new Stack<CommandItem>();
        //撤销、恢复自己引起的墨迹变化不再记录
        private bool _replaying;

        public CommandStack(StrokeCollection strokes)
        {
            StrokeCollection = strokes;
        }

        public StrokeCollection StrokeCollection { get; private set; }

        public bool CanUndo
        {
            get { return _undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return _redoStack.Count > 0; }
        }

        /// <summary>
        /// Records a change and empties redo. A change that belongs to the same gesture as the
        /// last one is merged into it, so the gesture is undone in one step.
        /// </summary>
        public void Enqueue(CommandItem item)
        {
            if (_replaying) return;
            if (_undoStack.Count == 0 || !_undoStack.Peek().Merge(item))
            {
                _undoStack.Push(item);
            }
            _redoStack.Clear();
        }

        public void Undo()
        {
            if (!CanUndo) return;
            CommandItem item = _undoStack.Pop();
            Replay(item.Undo);
            _redoStack.Push(item);
        }

        public void Redo()
        {
            if (!CanRedo) return;
            CommandItem item = _redoStack.Pop();
            Replay(item.Redo);
            _undoStack.Push(item);
        }

        private void Replay(System.Action action)
        {
            _replaying = true;
            try
            {
                action();
            }
            finally
            {
                _replaying = false;
            }
        }
    }

    public abstract class CommandItem
    {
        protected CommandItem(CommandStack commandStack)
        {
            CommandStack = commandStack;
        }

        protected CommandStack CommandStack { get; private set; }

        public abstract void Undo();

        public abstract void Redo();

        /// <summary>
        /// Takes newItem into this item when both belong to one gesture.
        /// </summary>
        public abstract bool Merge(CommandItem newItem);
    }

    /// <summary>
    /// Strokes added to and removed from the collection in one change.
    /// </summary>
    public class StrokesAddedOrRemovedCI : CommandItem
    {
        private readonly InkCanvasEditingMode _editingMode;
        private readonly StrokeCollection _added;
        private readonly StrokeCollection _removed;
        private readonly int _editingOperationCount;

        public StrokesAddedOrRemovedCI(CommandStack commandStack, InkCanvasEditingMode editingMode, StrokeCollection added, StrokeCollection removed, int editingOperationCount)
            : base(commandStack)
        {
            _editingMode = editingMode;
            _added = added;
            _removed = removed;
            _editingOperationCount = editingOperationCount;
        }

        public override void Undo()
        {
            CommandStack.StrokeCollection.Remove(_added);
            CommandStack.StrokeCollection.Add(_removed);
        }

        public override void Redo()
        {
            CommandStack.StrokeCollection.Remove(_removed);
            CommandStack.StrokeCollection.Add(_added);
        }

        /// <summary>
        /// Same editing mode and operation count: a stroke this gesture added and now removes
        /// (a point erase cuts its own pieces again) drops out of both lists.
        /// </summary>
        public override bool Merge(CommandItem newItem)
        {
            StrokesAddedOrRemovedCI other = newItem as StrokesAddedOrRemovedCI;
            if (other == null || other._editingMode != _editingMode || other._editingOperationCount != _editingOperationCount)
            {
                return false;
            }
            foreach (Stroke stroke in other._removed)
            {
                if (_added.Contains(stroke))
                {
                    _added.Remove(stroke);
                }
                else
                {
                    _removed.Add(stroke);
                }
            }
            _added.Add(other._added);
            return true;
        }
    }
}
