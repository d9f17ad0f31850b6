/*
 * Runs a full-window blackboard on the InkCanvas bgInk. Pen, highlighter, eraser and shape
 * settings are kept in DrawingAttributes fields, and the toolbar buttons and the pen and eraser
 * pickers swap them into the canvas's DefaultDrawingAttributes. A CommandStack records every
 * change to the canvas's stroke collection, and the Undo and Redo buttons and commands replay it.
 * The shape, polyline and table tools also use that stack to take back their previous preview
 * stroke before adding a new one. The mouse down, move and up handlers share a set of flags and
 * points that decide which drawing mode a press starts. Colours, sizes, counters and backgrounds
 * are read from and written to the shared publicPro and Color_Config settings, and saving renders
 * the window into a numbered bitmap in one of two folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SelviNia.Resource;

namespace SelviNia
{
    /// <summary>
    /// Callback type for wOP; the page passes 1 when the screen button closes it.
    /// </summary>
    public delegate void Window3Op(int iNum);
    public partial class AdvanceBlackboardPage : Window
    {
        /// <summary>
        /// Raised with code 1 by openScreenClick just before the window closes.
        /// </summary>
        public event Window3Op wOP;
        /// <summary>
        /// Parameterless callback used to queue ShowCoverPanel on the dispatcher.
        /// </summary>
        private delegate void upInk();

        /// <summary>
        /// Gives other windows access to the page's ink canvas.
        /// </summary>
        public InkCanvas PenCanVas
        {
            get { return this.bgInk; }
        }

        /// <summary>
        /// Settings for normal ink; openSelectBrush and ColorConfig_Click also assign it back to
        /// the canvas.
        /// </summary>
        private DrawingAttributes _markerDA;
        /// <summary>
        /// Highlighter settings; IsHighlighter is set on it each time it is configured.
        /// </summary>
        private DrawingAttributes _highlightDA;
        /// <summary>
        /// Settings the canvas holds while the point eraser is active.
        /// </summary>
        private DrawingAttributes _Rubber;
        /// <summary>
        /// Pen for shapes, polylines and tables; its colour follows the pen colour and its size
        /// comes from publicPro.RubberSize.
        /// </summary>
        private DrawingAttributes _currShapeAttribute;
        /// <summary>
        /// Last width chosen for the pen; getBrushColor applies it, with 0 treated as 1.
        /// </summary>
        int CurrPenWidth = 1;
        int CurrHighlightPenWidth = 1;
        private bool ifHighlight = false;
        /// <summary>
        /// Value 3 is set by openShapeDraw and sends the next size choice to the shape pen in
        /// szj__setBrushSize.
        /// </summary>
        int PenType;	//1:默认笔 2：高亮笔

        /// <summary>
        /// Records every stroke change of bgInk.Strokes so it can be undone or redone.
        /// </summary>
        private CommandStack _cmdStack;
        /// <summary>
        /// Advanced on each mouse up and stored with each recorded change, so changes made between
        /// two mouse-ups carry the same value.
        /// </summary>
        private int _editingOperationCount = 0;
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // bgInk comes from the XAML, so the stack is built once initialization has run;
            // InitializeComponent in the constructor triggers this before the StrokesChanged
            // handler that uses the stack is hooked.
            _cmdStack = new CommandStack(this.bgInk.Strokes);
        }

        /// <summary>
        /// Absolute path of an earlier board image passed to the constructor; GetHistoryInk loads
        /// it.
        /// </summary>
        private string HistoryBg = string.Empty;
        public AdvanceBlackboardPage(string inkBg)
        {
            InitializeComponent();
            // Both save folders exist before any save is attempted.
            this.CheckFolder();
            _markerDA = new DrawingAttributes();
            _highlightDA = new DrawingAttributes();
            _Rubber = new DrawingAttributes();
            _currShapeAttribute = new DrawingAttributes();

            // Solid colours and pen sizes are applied first; setBgPic may then replace the
            // backgrounds with a configured image or transparency.
            iniDefaultBrush();
         
            setBgPic();//设置背景
            // A null or empty path keeps the configured background; a history image is set after
            // iniDefaultBrush and setBgPic, so they do not replace it.
            if (!String.IsNullOrEmpty(inkBg))
            {
                this.HistoryBg = inkBg;
                GetHistoryInk();
            }
            // Routes the Undo and Redo commands, including their keyboard gestures, to the command
            // stack; OnCanExecutedCommands enables them only when the stack can undo or redo.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, OnExecutedCommands, OnCanExecutedCommands));//撤销返回
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, OnExecutedCommands, OnCanExecutedCommands));

            // Subscribes to the same collection that _cmdStack wraps, so every add or remove
            // becomes an undo item, including strokes that the shape tools add in code.
            this.bgInk.Strokes.StrokesChanged += new StrokeCollectionChangedEventHandler(Strokes_StrokesChanged);
            this.bgInk.MouseUp += new MouseButtonEventHandler(this.bgInk_MouseUp);
            this.bgInk.MouseMove += new MouseEventHandler(this.bgInk_MouseMove);
            // Registered with handledEventsToo set to true because the InkCanvas marks mouse-down
            // as handled while collecting ink, so a plain += subscription would not be called.
            this.bgInk.AddHandler(InkCanvas.MouseDownEvent, new MouseButtonEventHandler(this.bgInk_MouseDown), true);
        }

        #region 默认设置
        /// <summary>
        /// Loads the admin and colour settings, then applies the background colour, the pen and the
        /// shape pen; any exception is swallowed and leaves whatever was set before the failure.
        /// </summary>
        private void iniDefaultBrush()
        {
            try
            {
                App_Admin admin = new App_Admin();
                admin.GetAppAdmin();
                BlackBoardConfig bc = new BlackBoardConfig();
                bc.GetColorConfig();

                //背景
                this.Background = new SolidColorBrush(Color_Config.blackboardBgColor);
                this.bgInk.Background = new SolidColorBrush(Color_Config.blackboardBgColor);
                
                PenType = 1;
                bgInk.EditingMode = InkCanvasEditingMode.Ink;
                //画笔
                _markerDA.Color = Color_Config.penColor;
                _markerDA.StylusTip = StylusTip.Ellipse;			// Ellipse, Rectangle
                // A stored size of 0 falls back to 1, so the pen is never zero wide; for example,
                // a stored 4 gives a 4 by 4 ellipse tip.
                _markerDA.Width = publicPro.SolidBrushSize == 0 ? 1 : publicPro.SolidBrushSize;
                _markerDA.Height = publicPro.SolidBrushSize == 0 ? 1 : publicPro.SolidBrushSize;
                bgInk.DefaultDrawingAttributes = _markerDA;
                //图形默认
                _currShapeAttribute.Color = Color_Config.penColor;
                // The shape pen takes its size from RubberSize, the value szj__setBrushSize writes
                // when PenType is 3.
                _currShapeAttribute.Width = publicPro.RubberSize == 0 ? 1 : publicPro.RubberSize;
                _currShapeAttribute.Height = publicPro.RubberSize == 0 ? 1 : publicPro.RubberSize;

            }
            catch
            {

            }
        }
        private void DisableFeatures()
        {
        }

        /// <summary>
        /// Paints the stored image onto the canvas background, replacing the colour or brush set
        /// earlier; the path must be absolute.
        /// </summary>
        private void GetHistoryInk()
        {
            BitmapImage srcBmp = new BitmapImage(new Uri(HistoryBg, UriKind.Absolute));
            ImageBrush imgBg = new ImageBrush(srcBmp);
            this.bgInk.Background = imgBg;
        }

        private void CheckFolder()
        {
            // Folder used for saves when CurrentPaintStatus is 0.
            if (!Directory.Exists(@"C:\签名文件"))
            {
                Directory.CreateDirectory(@"C:\签名文件");
            }

            // Folder used for saves when CurrentPaintStatus is 1.
            if (!Directory.Exists(@"C:\领导签名"))
            {
                Directory.CreateDirectory(@"C:\领导签名");
            }
        }

        #endregion
        #region 基础选项定义
        /// <summary>
        /// 获取笔颜色 
        /// </summary>
        /// <param name="color"></param>
        private void getBrushColor(int color)
        {

            // Chooses between the pen and the highlighter from ifHighlight. It reapplies the
            // current colour and the width last set for that pen, with 0 treated as 1, and makes
            // it the canvas default.
            if (ifHighlight == false)
            {
                _markerDA.Color = Color_Config.penColor;
                _markerDA.Width = CurrPenWidth == 0 ? 1 : CurrPenWidth;
                _markerDA.Height = CurrPenWidth == 0 ? 1 : CurrPenWidth;
                this.bgInk.DefaultDrawingAttributes = _markerDA;
            }
            else
            {
                _highlightDA.Color = Color_Config.penColor;
                _highlightDA.IsHighlighter = true;
                _highlightDA.Width = CurrHighlightPenWidth == 0 ? 1 : CurrHighlightPenWidth;
                _highlightDA.Height = CurrHighlightPenWidth == 0 ? 1 : CurrHighlightPenWidth;
                this.bgInk.DefaultDrawingAttributes = _highlightDA;
            }

        }
        //打开屏幕
        private void openScreenClick(object sender, RoutedEventArgs e)
        {  
            // Ends any polyline in progress, notifies the wOP subscriber with code 1, then closes
            // the window.
            drawPolyLine = false;
            this.wOP.Invoke(1);
            this.Close();
        }
        //打开遮屏面板
        private void OpenCoverPanel_Click(object sender, RoutedEventArgs e)
        {
            drawPolyLine = false;
            // SystemIdle priority runs ShowCoverPanel only after pending input and rendering work
            // on the dispatcher is done.
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new upInk(this.ShowCoverPanel));
        }
        private void ShowCoverPanel()
        {
            drawPolyLine = false;
        }

        //清屏
        private void ClearScreen(object sender, RoutedEventArgs e)
        {     
            drawPolyLine = false;
            // Clear raises StrokesChanged with all strokes removed, so the clear is recorded and
            // can be undone.
            this.bgInk.Strokes.Clear();            
        }
        #endregion
        #region 屏幕上面的操作

        //打开选择笔
        private void openSelectZJ(object sender, RoutedEventArgs e)
        {
            drawPolyLine = false;
            // Returns the canvas to ink mode, for instance after using the eraser, before the size
            // picker opens near the lower right of the primary screen.
            this.bgInk.EditingMode = InkCanvasEditingMode.Ink;
            
            SelectZJ SZJ = new SelectZJ(SystemParameters.PrimaryScreenWidth - 600, SystemParameters.PrimaryScreenHeight - 600);
            // The picker reports the chosen size through szj__setBrushSize.
            SZJ._setBrushSize += new SetBrushSize(szj__setBrushSize);
            SZJ.Topmost = true;
            SZJ.Show();
        }

        private void szj__setBrushSize(int a)
        {
            // A size of 0 is ignored and leaves every pen unchanged.
            if (a == 0)
            {
                return;
            }
            // PenType picks which pen gets the size, and the value is also written to publicPro so
            // it is kept in the shared settings; for example, PenType 1 with a=6 makes the ink tip
            // a 6 by 6 ellipse.
            switch (PenType)
            {
                case 1:     //画笔
                    {
                        CurrPenWidth = a;
                        _markerDA.Width= a ;
                        _markerDA.Height = a ;
                        _markerDA.StylusTip = StylusTip.Ellipse;
                        bgInk.DefaultDrawingAttributes = _markerDA;
                        publicPro.SolidBrushSize = a;
                    }
                    break;
                case 2:     //荧光笔
                    {
                        CurrHighlightPenWidth = a;
                        _highlightDA.IsHighlighter = true;
                        _highlightDA.Width = a;
                        _highlightDA.Height = a;
                        _highlightDA.StylusTip = StylusTip.Rectangle; // Ellipse, Rectangle
                        bgInk.DefaultDrawingAttributes = _highlightDA;
                        publicPro.HighlightBrushSize = a;
                    }
                    break;
                case 3:     //图形                    
                    {
                        publicPro.RubberSize = a;
                        // a is nonzero here, so the 0-to-1 fallback always takes the stored value.
                        _currShapeAttribute.Width = publicPro.RubberSize == 0 ? 1 : publicPro.RubberSize;
                        _currShapeAttribute.Height = publicPro.RubberSize == 0 ? 1 : publicPro.RubberSize;
                         _currShapeAttribute.StylusTip = StylusTip.Ellipse; // Ellipse, Rectangle
                        bgInk.DefaultDrawingAttributes = _currShapeAttribute;

                    }
                    break;
            }
        }
        //清除墨迹
        private void ClearStroke(object sender, RoutedEventArgs e)
        {
            drawPolyLine = false;
            ifDrawShape = false;
            // Shape drawing and polylines are turned off so the eraser works on plain mouse input.
            SelectEraserSize SES = new SelectEraserSize(SystemParameters.PrimaryScreenWidth - 600, SystemParameters.PrimaryScreenHeight - 120);
            SES._getEraseSize += new GetEraserSize(GetRubberSize);
            SES.Topmost = true;
            SES.Show();
        }

        /// <summary>
        /// Applies the eraser size from the picker; sI sets the attribute size and the eraser shape
        /// is twice that, so sI=5 gives a 10 by 10 ellipse eraser.
        /// </summary>
        private void GetRubberSize(int sI)
        {
            drawPolyLine = false;
            bgInk.EditingMode = InkCanvasEditingMode.Ink;
            _Rubber.Width = sI;
            _Rubber.Height = sI;
            _Rubber.StylusTip = StylusTip.Ellipse; // Ellipse, Rectangle
            bgInk.DefaultDrawingAttributes = _Rubber;
            bgInk.EraserShape = new EllipseStylusShape(sI * 2, sI * 2);
            // EraseByPoint removes the parts of strokes under the eraser; each removal still goes
            // through StrokesChanged and can be undone.
            bgInk.EditingMode = InkCanvasEditingMode.EraseByPoint;

        }
        /// <summary>
        /// 打开和平鱼面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openFishPanel(object sender, RoutedEventArgs e)
        {
            drawPolyLine = false;
        }
        #region 点击和平鱼面板上面的功能按钮进行响应
        //剪切墨迹
        private void FP_eInkCut()
        {
            // Cut, copy and delete act only when something is selected.
            if (this.bgInk.GetSelectedStrokes().Count > 0)
            {
                // Cutting removes the strokes from the canvas, and the command stack records that
                // removal.
                this.bgInk.CutSelection();
            }
        }
        //复制
        private void FP_eInkCopy()
        {
            if (this.bgInk.GetSelectedStrokes().Count > 0)
            {
                this.bgInk.CopySelection();
            }
        }
        //黏贴
        private void FP_eInkPaste()
        {
            // CanPaste checks that the clipboard holds something the canvas can accept before
            // Paste runs.
            if (this.bgInk.CanPaste())
            {
                this.bgInk.Paste();
            }
        }
        //删除
        private void FP_eInkDelete()
        {
            if (this.bgInk.GetSelectedStrokes().Count > 0)
            {
                //执行删除
                StrokeCollection tStrokeCollection = this.bgInk.GetSelectedStrokes();
                // The loop walks the separate collection returned by GetSelectedStrokes while
                // removing from bgInk.Strokes; each Remove raises StrokesChanged, so every stroke
                // becomes its own undo item.
                foreach (Stroke stroke  in tStrokeCollection)
                {
                    this.bgInk.Strokes.Remove(stroke);
                }
            }
        }
        //重新选中已选墨迹
        private void FP_eInkSelect()
        {
            // Selects the strokes that are already selected again.
            StrokeCollection tStrokeCollection = this.bgInk.GetSelectedStrokes();
            this.bgInk.Select(tStrokeCollection);
        }
        #endregion

        //========================
        //内容恢复
        //========================
        private void inkUndo_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons share the handlers used by the Undo and Redo commands.
            Undo(sender, e);
        }
        private void inkRedo_Click(object sender, RoutedEventArgs e)
        {
            Redo(sender, e);
        }
        
        //**********************

        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            // The Added and Removed lists are copied into new collections before being stored in
            // the command item.
            StrokeCollection sAdded = new StrokeCollection(e.Added);
            StrokeCollection sRemoved = new StrokeCollection(e.Removed);
            // The item also keeps the canvas's editing mode at the time of the change.
            CommandItem newCI = new StrokesAddedOrRemovedCI(this._cmdStack, this.bgInk.EditingMode, sAdded, sRemoved, this._editingOperationCount);
            _cmdStack.Enqueue(newCI);
        }

        private static void OnExecutedCommands(object sender, ExecutedRoutedEventArgs e)
        {
            // The bindings belong to this window, so sender is the page.
            AdvanceBlackboardPage win = (AdvanceBlackboardPage)sender;
            if (e.Command == ApplicationCommands.Undo)
            {
                win.Undo(sender, e);
            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                win.Redo(sender, e);
            }
        }

        private static void OnCanExecutedCommands(object sender, CanExecuteRoutedEventArgs e)
        {
            AdvanceBlackboardPage win = (AdvanceBlackboardPage)sender;
            // Any other command routed here stays enabled.
            e.CanExecute = true;//添加
            if (e.Command == ApplicationCommands.Undo)
            {
                e.CanExecute = win._cmdStack.CanUndo;
            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                e.CanExecute = win._cmdStack.CanRedo;
            }
        }

        private void Undo(object sender, RoutedEventArgs e)//撤销
        {
            // Reverts the most recent recorded change; the shape, polyline and table tools also
            // call the stack's Undo directly to drop a preview stroke.
            this._cmdStack.Undo();
            
        }


        private void Redo(object sender, RoutedEventArgs e)//返回
        {
            this._cmdStack.Redo();
        }
        #region 墨迹保存
        //========================
        //墨迹保存
        //========================
        private void inkSave_Click(object sender, RoutedEventArgs e)
        {
            // Both counters are copied first so a failed save can put them back.
            int maxNum = publicPro.CurrentMaxNum, lingDaoMaxNum = publicPro.CurrentLingDaoMaxNum;
            bool saved = true;
            // CurrentPaintStatus chooses the counter and folder: 0 uses CurrentMaxNum and the
            // first folder, and 1 uses CurrentLingDaoMaxNum and the second. For any other value
            // nothing is written, saved stays true and the config is still saved.
            if (publicPro.CurrentPaintStatus == 0)
            {
                // The counter is advanced before the save and wraps from 9999 to 0, so names run
                // from 0000 to 9999; for example, 41 becomes 42 and the file is 0042.bmp, while
                // 9999 becomes 0000 and replaces a file of that name.
                publicPro.CurrentMaxNum++;
                if (publicPro.CurrentMaxNum > 9999)
                {
                    publicPro.CurrentMaxNum = 0;
                }
                // Filter 2 saves a rendered picture of the window rather than the ink data.
                saved = inkSave(@"C:\签名文件\" + publicPro.CurrentMaxNum.ToString("0000") + ".bmp", 2);
            }
            else
                if (publicPro.CurrentPaintStatus == 1)
                {
                    publicPro.CurrentLingDaoMaxNum++;
                    if (publicPro.CurrentLingDaoMaxNum > 9999)
                    {
                        publicPro.CurrentLingDaoMaxNum = 0;
                    }
                    saved = inkSave(@"C:\领导签名\" + publicPro.CurrentLingDaoMaxNum.ToString("0000") + ".bmp", 2);
                }
            // A failed write restores the counters and reports the error instead of saving the config.
            if (!saved)
            {
                publicPro.CurrentMaxNum = maxNum;
                publicPro.CurrentLingDaoMaxNum = lingDaoMaxNum;
                MessageBox.Show("保存失败！");
                return;
            }
            // Only a successful save persists the new counter value through SaveConfig and then
            // shows the save notice.
            SoftAdmin sa = new SoftAdmin();
            sa.SaveConfig();
            SaveWin sw = new SaveWin();
            sw.Topmost = true;
            sw.Show();
        }
        //保存函数 1:墨迹 2:画面
        private bool inkSave(string _FileName, int _iFilter)
        {
            // Returns true when the file was written and false on any exception; FileMode.Create
            // replaces an existing file of the same name.
            try
            {
                using (FileStream _Stream = new FileStream(_FileName, FileMode.Create, FileAccess.Write))
                {
                    if (_iFilter == 1)
                    {
                        // Filter 1 writes only the strokes, in StrokeCollection.Save's ink
                        // serialized format, without any background.
                        bgInk.Strokes.Save(_Stream); _Stream.Close();
   
                    }
                    else
                    {
                        // The toolbar is hidden before rendering so it is left out of the saved
                        // image; the catch shows it again if the save fails.
                        this.stackPanel1.Visibility = System.Windows.Visibility.Hidden;
                        // The bitmap is sized to the primary screen, with each dimension cast to
                        // int, and Render draws the window's visual tree into it.
                        RenderTargetBitmap boardBitmap = new RenderTargetBitmap((int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight,0.0,0.0,PixelFormats.Default);
                        boardBitmap.Render(this);

                        // 通过BmpBitmapEncoder进行编码并保存到磁盘，生成一个bmp格式的位图图像文件
                        BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(boardBitmap));
                            encoder.Save(_Stream);
                        _Stream.Close();
                        // The toolbar is shown again only after the frame has been encoded and
                        // written.
                        this.stackPanel1.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                return true;
            }
            catch
            {
                // Restores the toolbar whichever step threw.
                this.stackPanel1.Visibility = System.Windows.Visibility.Visible;
                return false;
            }
        }
        #endregion

        #region 历史墨迹
        //打开历史墨迹
        private void inkOpen_Click(object sender, RoutedEventArgs e)
        {
            // fromWin 0 is set in the shared settings before the picker opens.
            publicPro.fromWin = 0;
            SelectHistoryInk sH = new SelectHistoryInk();
            // The picker returns the chosen file path to shi__changeBackGround.
            sH._openOpen += new OpenPen(shi__changeBackGround);
            sH.Topmost = true;
            sH.Show();

        }

        //替换背景
        private void shi__changeBackGround(string bgName)
        {

            // Shows the chosen image as the only child element of the canvas, above its
            // background; Children.Clear first removes any earlier image or other child, while the
            // strokes are kept.
            BitmapImage srcBmp = new BitmapImage(new Uri(bgName, UriKind.Absolute));

            Image im = new Image();
            im.Source = srcBmp;
            this.bgInk.Children.Clear();
            this.bgInk.Children.Add(im);

        }
        #endregion
        //打开图形绘制工具
        private void openShapeDraw(object sender, RoutedEventArgs e)
        {
            // PenType 3 makes the next size choice go to the shape pen.
            PenType = 3;
            ifDrawShape = false;
        }

        private void sh__drawShapesDefine(int iIndex)
        {

        }

        //打开工具箱
        private void openToolBox(object sender, RoutedEventArgs e)
        {
        }
        //打开问题集
        private void PicDemo_Click(object sender, RoutedEventArgs e)
        {           
            drawPolyLine = false;
            try
            {
                // Starts NoteTable.exe from the application's base directory; if it cannot be
                // started, a localized error message is shown.
                System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\NoteTable.exe");
            }
            catch
            {
                System.Windows.MessageBox.Show(Strings.tooltip_OpenFileError);
            }
        }
        #region 画图部分
        /// <summary>
        /// True while a press, drag and release should draw the shape chosen by ShapeCode.
        /// </summary>
        private bool ifDrawShape = false;//是否绘制图形状态
        /// <summary>
        /// Selects the figure drawn in Drawing; 0 draws nothing.
        /// </summary>
        private int ShapeCode = 0;//图形状态
        private bool isMouseDown = false;
        /// <summary>
        /// False for the first move of a drag and true afterwards, so later moves know that a
        /// preview stroke exists to undo.
        /// </summary>
        private bool startMoving = false;
        /// <summary>
        /// Press position: the anchor corner of a shape, or the newest polyline vertex.
        /// </summary>
        private Point? lastPoint = null;
        /// <summary>
        /// First vertex of a polyline; a click near it closes the figure.
        /// </summary>
        private Point? startPoint = null;
        /// <summary>
        /// Previous polyline vertex, from which the next segment is drawn.
        /// </summary>
        private Point? tempPoint = null;
        /// <summary>
        /// Set by ShapeCode 22; while it is true, each mouse down adds a segment instead of
        /// starting a shape.
        /// </summary>
        private bool drawPolyLine = false;
        /// <summary>
        /// When true, the next mouse up stores lastPoint as startPoint.
        /// </summary>
        private bool NextPointIsStartPoint = false;
        /// <summary>
        /// Set when a polyline is closed, so the following mouse up performs one more undo and
        /// releases capture.
        /// </summary>
        private bool DrawingLastPoint = false;
         /// <summary>
         /// Set by st__getRowColNums; the next mouse down fixes the table's first corner.
         /// </summary>
         private bool startDrawTable = false;
         /// <summary>
         /// True between the table's mouse down and mouse up, while mouse moves update the opposite
         /// corner.
         /// </summary>
         private bool endDrawTable = false;
         private Point? startTablePoint = null;
         private Point? endTablePoint = null;
         /// <summary>
         /// Column and row counts from st__getRowColNums; DrawTable divides the dragged size by
         /// them.
         /// </summary>
         private int ColNumbers = 0;
         private int RowNumbers = 0;

        /// <summary>
        /// Checks the modes in order: polyline first, then the table start, and only otherwise
        /// marks a press that may begin a shape drag.
        /// </summary>
        private void bgInk_MouseDown(object sender, MouseButtonEventArgs e)//鼠标按下
        {
            // In polyline mode each click becomes a vertex joined to the previous one.
            if (this.drawPolyLine)
            {
                // The old lastPoint becomes the far end of the segment before the new click
                // overwrites it.
                tempPoint = lastPoint;
                // Capture keeps mouse events coming to the canvas when the pointer leaves it.
                this.bgInk.CaptureMouse();
                lastPoint = e.GetPosition(this.bgInk);
                if (startPoint != null)
                { //如果靠近起始点，封闭图形
                    // The polyline closes when the click lands within 5 pixels of the start point
                    // both horizontally and vertically.
                    if (Math.Abs(lastPoint.Value.X - startPoint.Value.X) < 5 && Math.Abs(lastPoint.Value.Y - startPoint.Value.Y) < 5)
                    {
                        // Closing clears the polyline flags first, undoes the most recent recorded
                        // change and then draws the final segment from this click back to the
                        // previous vertex.
                        this.DrawingLastPoint = true;
                        this.drawPolyLine = false;
                        this.ifDrawShape = false;
                        startPoint = null;
                        this._cmdStack.Undo();
                        this.bgInk.Strokes.Add(DrawShapes.DrawLine(lastPoint.Value.X, lastPoint.Value.Y, tempPoint.Value.X, tempPoint.Value.Y, this._currShapeAttribute));
                        return;
                    }
                }
                // Undo must come first; if it ran after the line was added, it would remove that
                // line instead of the earlier recorded change.
                this._cmdStack.Undo();  //这两句的顺序切记不能错。
                this.bgInk.Strokes.Add(DrawShapes.DrawLine(lastPoint.Value.X, lastPoint.Value.Y, tempPoint.Value.X, tempPoint.Value.Y, this._currShapeAttribute));
                return;
            }
            else if (startDrawTable)
            {
                // The table's first corner is fixed at this press; mouse moves then track the
                // other corner until mouse up.
                endDrawTable = true;
                startDrawTable = false;
                this.bgInk.CaptureMouse();
                lastPoint = e.GetPosition(this.bgInk);
                this.startTablePoint = lastPoint;
                return;         
            }

            isMouseDown = true;
            // A shape drag captures the mouse and takes the press point as its anchor.
            if (ifDrawShape)
            {
                bgInk.CaptureMouse();
                lastPoint = e.GetPosition(this.bgInk);
            }
        }

        private void bgInk_MouseMove(object sender, MouseEventArgs e)//鼠标移动
        {
            // During a table drag only the end corner is tracked, and nothing is drawn until mouse
            // up.
            if (this.endDrawTable)
            {
                endTablePoint = e.GetPosition(this.bgInk);
                return;
            }
            // Shapes are previewed only while the button is held; Drawing replaces the previous
            // preview with one that reaches the current point.
            if (ifDrawShape && isMouseDown)
            {
                Point? currPoint = e.GetPosition(this.bgInk);
                Drawing(currPoint);
            }
        }



        void bgInk_MouseUp(object sender, MouseButtonEventArgs e)//鼠标弹起
        {
            // startPoint is taken from the point of the press that just ended.
            if (this.NextPointIsStartPoint)
            {
                NextPointIsStartPoint = false;
                startPoint = lastPoint;
            }
            // Finishing a table undoes the most recent recorded change, draws the grid between the
            // two corners and releases capture.
            if (endDrawTable)
            {
                this.ifDrawShape = false;
                this.endDrawTable = false;
                
                this._cmdStack.Undo();
                DrawTable();
                bgInk.ReleaseMouseCapture();
            }
            // After a polyline is closed, one more recorded change is undone and capture is
            // released.
            if (this.DrawingLastPoint)
            {
                this.DrawingLastPoint = false;
                this._cmdStack.Undo(); 
                bgInk.ReleaseMouseCapture();
            }
            // Resetting startMoving means the next drag's first move adds a shape without undoing
            // the one just completed.
            startMoving = false;
            this.isMouseDown = false;
            if (ifDrawShape)
            {
                bgInk.ReleaseMouseCapture();
            }
            // Every mouse up starts a new operation number for the changes that follow.
            _editingOperationCount++;
        }

        /// <summary>
        /// Builds the shape from the anchor lastPoint and the current point, replacing the preview
        /// from the previous move.
        /// </summary>
        private void Drawing(Point? currPoint)
        {
            // From the second move of a drag on, the previous preview is undone first, so only one
            // preview stroke remains.
            if (startMoving)
            {
                _cmdStack.Undo();
            }
            switch (ShapeCode)
            { 
                case 0:
                    // Returns before startMoving is set, so the next move does not undo anything.
                    return;
                case 1://直线
                    bgInk.Strokes.Add(DrawShapes.DrawLine(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 2://矩形
                    bgInk.Strokes.Add(DrawShapes.DrawRectangle(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, lastPoint.Value.X, currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 3://等腰三角形
                    // Isosceles triangle with its apex at the anchor and a base mirrored around
                    // it; anchor (100,100) and current (150,200) give base corners (150,200) and
                    // (50,200).
                    bgInk.Strokes.Add(DrawShapes.DrawTriangle(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, currPoint.Value.X - ((currPoint.Value.X - lastPoint.Value.X) * 2), currPoint.Value.Y, this._currShapeAttribute));
                 break;
                case 4: //六边形
                    // Hexagon whose side points stick out by half the height; anchor (100,100) and
                    // current (200,160) give (100,100), (200,100), (230,130), (200,160), (100,160)
                    // and (70,130).
                    bgInk.Strokes.Add(DrawShapes.DrawPolygon6(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X + (currPoint.Value.Y - lastPoint.Value.Y) / 2, lastPoint.Value.Y + (currPoint.Value.Y - lastPoint.Value.Y) / 2, currPoint.Value.X, currPoint.Value.Y, lastPoint.Value.X, currPoint.Value.Y, lastPoint.Value.X - (currPoint.Value.Y - lastPoint.Value.Y) / 2, lastPoint.Value.Y + (currPoint.Value.Y - lastPoint.Value.Y) / 2, this._currShapeAttribute));
                    break; 
                case 5://圆
                    bgInk.Strokes.Add(DrawShapes.DrawEllipse(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 6://菱形
                    // Rhombus on the anchor's vertical axis; anchor (100,100) and current
                    // (150,150) give (100,100), (150,150), (100,200) and (50,150).
                    bgInk.Strokes.Add(DrawShapes.DrawLingXing(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, lastPoint.Value.X, currPoint.Value.Y * 2 - lastPoint.Value.Y, lastPoint.Value.X * 2 - currPoint.Value.X, currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 7://平行四边形
                    // Anchor (100,100) and current (150,200) give corners (100,100), (200,100),
                    // (150,200) and (50,200).
                    bgInk.Strokes.Add(DrawShapes.DrawPingXing(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X * 2 - lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, lastPoint.Value.X * 2 - currPoint.Value.X, currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 8://五边形
                    // Anchor (100,100) and current (150,200) give points (100,100), (150,100),
                    // (150,200), (50,200) and (50,100).
                    bgInk.Strokes.Add(DrawShapes.DrawPentagon(lastPoint.Value.X,lastPoint.Value.Y,currPoint.Value.X,currPoint.Value.Y-((currPoint.Value.X-lastPoint.Value.X)*2),currPoint.Value.X,currPoint.Value.Y,lastPoint.Value.X*2-currPoint.Value.X,currPoint.Value.Y,lastPoint.Value.X*2-currPoint.Value.X,currPoint.Value.Y-((currPoint.Value.X-lastPoint.Value.X)*2), this._currShapeAttribute));
                    break;
                case 9://左直角三角形
                    // The right angle sits at the anchor's X and the current point's Y.
                    bgInk.Strokes.Add(DrawShapes.DrawLeftRightTri(lastPoint.Value.X,lastPoint.Value.Y,currPoint.Value.X,currPoint.Value.Y,lastPoint.Value.X,currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 10://右直角三角形
                    // The right angle sits at the current point's X and the anchor's Y.
                    bgInk.Strokes.Add(DrawShapes.DrawLeftRightTri(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, currPoint.Value.X,lastPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 11://虚线
                    // DrawDotLine receives the canvas and adds its strokes itself instead of
                    // returning one.
                    DrawShapes.DrawDotLine(this.bgInk, lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, this._currShapeAttribute);
                    break;
                case 21://双向空心箭头
                    // Anchor (0,0) and current (70,20) give (0,0), (70,0), (70,-10), (80,10),
                    // (70,30), (70,20) and (0,20), an arrow whose tip is at (80,10).
                    bgInk.Strokes.Add(DrawShapes.DrawArrows(lastPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, lastPoint.Value.Y - (currPoint.Value.Y - lastPoint.Value.Y) / 2, (currPoint.Value.X - lastPoint.Value.X) / 7 + currPoint.Value.X, (currPoint.Value.Y - lastPoint.Value.Y) / 2 + lastPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y + (currPoint.Value.Y - lastPoint.Value.Y) / 2, currPoint.Value.X, currPoint.Value.Y, lastPoint.Value.X, currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 24://向上空心箭头
                    bgInk.Strokes.Add(DrawShapes.DrawArrows(lastPoint.Value.X, lastPoint.Value.Y, lastPoint.Value.X, currPoint.Value.Y, lastPoint.Value.X - (currPoint.Value.X - lastPoint.Value.X) / 2, currPoint.Value.Y, lastPoint.Value.X + (currPoint.Value.X - lastPoint.Value.X) / 2, currPoint.Value.Y - (lastPoint.Value.Y - currPoint.Value.Y) / 7, currPoint.Value.X + (currPoint.Value.X - lastPoint.Value.X) / 2, currPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y, currPoint.Value.X, lastPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 25://向下空心箭头
                    bgInk.Strokes.Add(DrawShapes.DrawArrows(lastPoint.Value.X, lastPoint.Value.Y,currPoint.Value.X, lastPoint.Value.Y, currPoint.Value.X, lastPoint.Value.Y + (lastPoint.Value.Y - currPoint.Value.Y) / 2, currPoint.Value.X - (lastPoint.Value.X - currPoint.Value.X) / 7,(lastPoint.Value.Y - currPoint.Value.Y) / 2 + currPoint.Value.Y, currPoint.Value.X, currPoint.Value.Y - (lastPoint.Value.Y - currPoint.Value.Y) / 2, currPoint.Value.X,currPoint.Value.Y, lastPoint.Value.X ,currPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 26://向下黑色箭头
                    bgInk.Strokes.Add(DrawShapes.DrawArrows(lastPoint.Value.X,lastPoint.Value.Y,lastPoint.Value.X,currPoint.Value.Y,lastPoint.Value.X - (currPoint.Value.X - lastPoint.Value.X) / 2,currPoint.Value.Y,lastPoint.Value.X + (currPoint.Value.X - lastPoint.Value.X) / 2,currPoint.Value.Y - (lastPoint.Value.Y - currPoint.Value.Y) / 7,currPoint.Value.X + (currPoint.Value.X - lastPoint.Value.X) / 2,currPoint.Value.Y,currPoint.Value.X, currPoint.Value.Y,currPoint.Value.X,lastPoint.Value.Y, this._currShapeAttribute));
                    break;
                case 22:
                     // ShapeCode 22 draws nothing here and switches the following clicks to
                     // polyline mode.
                     this.drawPolyLine = true;
                    break;
            }

            startMoving = true;
        }
        /// <summary>
        /// Draws RowNumbers+1 horizontal and ColNumbers+1 vertical lines spanning the two corners;
        /// start (100,100), end (400,300), 3 columns and 2 rows give rows at y 100, 200 and 300 and
        /// columns at x 100, 200, 300 and 400.
        /// </summary>
        private void DrawTable()
        {
            double ColWidth = (endTablePoint.Value.X - startTablePoint.Value.X) / ColNumbers;
            double RowHeight = (endTablePoint.Value.Y - startTablePoint.Value.Y) / RowNumbers;
           

            double px1,py1,px2,py2;
            px1 = this.startTablePoint.Value.X;
            py1 = this.startTablePoint.Value.Y;
            px2 = this.endTablePoint.Value.X;
            py2 = this.endTablePoint.Value.Y;
            // The lines are counted, not compared with the end, so rounding cannot drop the end
            // edge, and a drag up or left steps backwards from the start point.
            for(double  i= py1, r = 0;r<=RowNumbers;i+=RowHeight, r++)
            {
                bgInk.Strokes.Add(DrawShapes.DrawLine(px1, i, px2, i, this._currShapeAttribute));
            }
            for(double  i = px1, c = 0;c<=ColNumbers;i+=ColWidth, c++)
            {
                bgInk.Strokes.Add(DrawShapes.DrawLine(i,py1,i,py2,this._currShapeAttribute));
            }
        }
        /// <summary>
        /// Stores the counts chosen for a table and arms table mode for the next press.
        /// </summary>
        private void st__getRowColNums(int RowNums, int ColNums)
        {
            this.ColNumbers = ColNums;
            this.RowNumbers = RowNums;
            this.startDrawTable = true;
        }

        /// <summary>
        /// Status 0 reads WhiteBoardbg and status 1 reads LingDaoWhiteBoardbg; any other value
        /// leaves the backgrounds unchanged.
        /// </summary>
        public void setBgPic()
        {
            if (publicPro.CurrentPaintStatus == 0)
            {
                setPuTongBG();
            }
            else
                if (publicPro.CurrentPaintStatus == 1)
                {
                    setLingDaoPuTongBG();
                }
        }

        private void setPuTongBG()
        {
            try
            {
                // An empty setting keeps the solid colour set by iniDefaultBrush.
                if (!String.IsNullOrEmpty(publicPro.WhiteBoardbg))
                {
                    //非空
                    if (publicPro.WhiteBoardbg != "Trans")
                    {
                        BitmapImage srcBmp = new BitmapImage(new Uri(publicPro.WhiteBoardbg, UriKind.Absolute));

                        ImageBrush imgBg = new ImageBrush(srcBmp);
                        // The image goes on the window, and the canvas background is cleared so
                        // the image shows through the canvas.
                        this.bgInk.Background = null;
                        this.Background = imgBg;
                    }
                    else
                    {
                        //透明
                        this.bgInk.Background = null;
                    }
                }
            }
            catch
            {
                // If the image cannot be loaded, the canvas background is cleared and a message is
                // shown; the window keeps its previous background.
                this.bgInk.Background = null;
                MessageBox.Show("未找到背景图片，或背景图片格式错误！");
            }
        }
        /// <summary>
        /// Follows the same steps as setPuTongBG but reads LingDaoWhiteBoardbg.
        /// </summary>
        private void setLingDaoPuTongBG()
        {
            try
            {
                if (!String.IsNullOrEmpty(publicPro.LingDaoWhiteBoardbg))
                {
                    //非空
                    if (publicPro.LingDaoWhiteBoardbg != "Trans")
                    {
                        BitmapImage srcBmp = new BitmapImage(new Uri(publicPro.LingDaoWhiteBoardbg, UriKind.Absolute));

                        ImageBrush imgBg = new ImageBrush(srcBmp);
                        this.bgInk.Background = null;
                        this.Background = imgBg;
                    }
                    else
                    {
                        //透明
                        this.bgInk.Background = null;
                    }
                }
            }
            catch
            {
                this.bgInk.Background = null;
                MessageBox.Show("未找到背景图片，或背景图片格式错误！");
            }
        }
        #endregion


        private VisualBrush vb = new VisualBrush();
       

        //打开选择笔刷
        private void openSelectBrush(object sender, RoutedEventArgs e)
        {
            yanzheng();
            // Leaves shape, polyline and eraser modes and makes the normal pen the canvas default
            // again.
            PenType = 1;
            ifDrawShape = false;
            drawPolyLine = false;
            this.bgInk.EditingMode = InkCanvasEditingMode.Ink;
            bgInk.DefaultDrawingAttributes = _markerDA;
        }

        private void yanzheng()
        {
        }
        #endregion

        #region 前景背景颜色配置
        //设置笔颜色
        private void ColorConfig_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is owned by this window and kept on top, and ShowDialog's nullable result
            // is cast to bool.
            ColorLib.ColorSelectDialog CSP = new ColorLib.ColorSelectDialog();
            CSP.Owner = this;
            CSP.Topmost = true;
            if ((bool)CSP.ShowDialog())
            {
                Color_Config.penColor = CSP.SelectedColor;
                //配置画笔
                _markerDA.Color = Color_Config.penColor;
                _currShapeAttribute.Color = Color_Config.penColor;//put the shape color as the pen color
                bgInk.EditingMode = InkCanvasEditingMode.Ink;
                bgInk.DefaultDrawingAttributes = _markerDA;        
            }
            // SaveColor runs whether or not a colour was picked and writes the current
            // Color_Config values.
            SaveColor();
        }

        //设置背景颜色
        private void bgColorConfig_Click(object sender, RoutedEventArgs e)
        {
            yanzheng();
            
            ColorLib.ColorSelectDialog CSP = new ColorLib.ColorSelectDialog();
            CSP.Owner = this;
            CSP.Topmost = true;
            if ((bool)CSP.ShowDialog())
            {
                Color_Config.blackboardBgColor = CSP.SelectedColor;   
                //配置背景色         
                this.Background = new SolidColorBrush(Color_Config.blackboardBgColor);
                this.bgInk.Background = new SolidColorBrush(Color_Config.blackboardBgColor); 
            }
            SaveColor();
        }
        private void SaveColor()
        {
            BlackBoardConfig config = new BlackBoardConfig();
            config.SaveColorConfig();
        }
        #endregion

        #region 屏幕上方工具栏——设置显隐
        /// <summary>
        /// Toggles the main toolbar between Visible and Hidden and sets the button text to match;
        /// any other visibility value is left as it is.
        /// </summary>
        private void HToolBar_Click(object sender, RoutedEventArgs e)
        {
            if (MainToolBar.Visibility == System.Windows.Visibility.Visible)
            {
                MainToolBar.Visibility = System.Windows.Visibility.Hidden;
                this.HToolBar.Content = "<<";
            }
            else if (MainToolBar.Visibility == System.Windows.Visibility.Hidden)
            {
                MainToolBar.Visibility = System.Windows.Visibility.Visible;
                this.HToolBar.Content = ">>";
            }
        }
        #endregion

    }
}
