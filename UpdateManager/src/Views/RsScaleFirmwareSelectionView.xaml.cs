/*
 * Lets the user drag firmware entries onto three profile slots (Profil1 to Profil3), run a short
 * drag tutorial between two boxes, and step through an introduction with a next button. A
 * mouse-down on a source border caches its FirmwareSelectionInfo and starts DragDrop.DoDragDrop.
 * DragEnter records the target border's name and highlights it, and Field_Drop writes the cached
 * entry into that slot; a label containing "RTMIX" instead spreads versions across all three
 * slots. During the drag, GiveFeedback moves a floating window showing a copy of the source border
 * with the cursor. The handlers share cachedDetails, nameOfActiveBorder, isInnerWindowElement,
 * isInDropZone and oldCurrency, and DragEnter must run before Field_Drop or the drop does nothing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using UpdateManager.Models;
using UpdateManager.ViewModels;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using UpdateManager.Properties;
using UpdateManager.Converter;
using UpdateManager.Helper;
using CommonServiceLocator;
using UpdateManager.Services.Logger;

namespace UpdateManager.Views
{
    /// <summary>
    /// This class defines what RsScaleFirmwareSelectionView do and the behaviors of the objects which are defined in its XAML file.
    /// </summary>

    public partial class RsScaleFirmwareSelectionView
    {
        /// <summary>
        /// Is 0 when no floating drag window exists. GiveFeedback sets it to 1 after creating one,
        /// and MouseDown closes the window and resets it to 0 once the drag has ended.
        /// </summary>
        private int counterForDragDropWindow = 0;
        /// <summary>
        /// Floating borderless window that follows the cursor during a drag. It is created by
        /// CreateDragDropWindow and closed in DragFirmware_MouseDown.
        /// </summary>
        private Window _dragdropWindow;
        /// <summary>
        /// Divides the WinForms cursor position, which is in screen pixels, before it is used as
        /// WPF window coordinates. For example, a factor of 1.5 turns a cursor X of 1500 into Left
        /// = 1000.
        /// </summary>
        private double dpiFactor;
        /// <summary>
        /// ARGB brush used to highlight a slot under the drag or under its close icon.
        /// </summary>
        private SolidColorBrush bootstrapColorInfo = new SolidColorBrush(Color.FromArgb(255, 49, 176, 213));
        /// <summary>
        /// ARGB brush given to the slots that RSCurrencyMix fills.
        /// </summary>
        private SolidColorBrush bootstrapColorWarning = new SolidColorBrush(Color.FromArgb(255, 240, 173, 78));

        /// <summary>
        /// Cursor built from resource bytes and forced during a drag in DragSource_GiveFeedback.
        /// </summary>
        private Cursor dragCursor = new Cursor(new MemoryStream(Properties.Resources.icon_web_hand_02));

        /// <summary>
        /// Is true only while DragFirmware_MouseDown runs, which covers the whole drag because
        /// DoDragDrop blocks until the drag ends. Field_Drop ignores any drop that arrives while it
        /// is false.
        /// </summary>
        private bool isInnerWindowElement = false;
        /// <summary>
        /// Set by DragEnter and cleared by DragLeave and Field_Drop. QueryContinueDrag uses it to
        /// tell a release over a slot from a release elsewhere.
        /// </summary>
        private bool isInDropZone = false;

        /// <summary>
        /// Holds one entry per slot (index 0 to 2 for Profil1 to Profil3): the slot's
        /// three-character content, captured only while the entry is still null. The first value
        /// seen therefore sticks and is what undo restores.
        /// </summary>
        private string[] oldCurrency = new string[3];

        /// <summary>
        /// Name of the border currently under the drag. DragEnter sets it and DragLeave clears it;
        /// Field_Drop acts only when it is not null.
        /// </summary>
        private string nameOfActiveBorder = null;

        /// <summary>
        /// Current step of the introduction (1, 2 or 3), read by NextButtonBusyIndicator_Click. A
        /// finished tutorial drop sets it to 3.
        /// </summary>
        private int manualPage = 1;

        /// <summary>
        /// Entry of the firmware border being dragged. It stays null for the tutorial drag, and
        /// that is how Field_Drop tells the two kinds of drag apart.
        /// </summary>
        private FirmwareSelectionInfo cachedDetails;
        private LocalizationConverter localizer = new LocalizationConverter();
        /// <summary>
        /// True while the tutorial drag runs. It stops the hover handlers of tutorial box B from
        /// replacing its text.
        /// </summary>
        private bool isDragged = false;
        /// <summary>
        /// Set once the tutorial drop lands on box A. From then on the hover text of box B stays
        /// fixed.
        /// </summary>
        private bool isTutorialFinished = false;
        

        

        public RsScaleFirmwareSelectionView()
        {

            // The DPI factor is read once, before InitializeComponent, and reused for every drag.
            DpiValueHelper dpi = new DpiValueHelper(this);
            dpiFactor = dpi.Factor;

            InitializeComponent();
         }

        /// <summary>
        /// This method is called, when dragged content enter the borders.
        /// </summary>
        /// <param name="sender">Type of sender is System.Windows.Controls.Border.</param>
        /// <param name="e">System.Windows.DragEventArgs.</param>
        private void DropContainer_DragEnter(object sender, DragEventArgs e)
        {
            // Marks the pointer as over a slot, so QueryContinueDrag does not discard the cached
            // entry when the button is released here.
            this.isInDropZone = true;

            Border border = sender as Border;

            if (border != null)
            {
                // Field_Drop uses this name to decide which slot receives the content.
                nameOfActiveBorder = border.Name;

                // Any border name not listed here is still recorded but gets no highlight.
                switch (nameOfActiveBorder)
                {
                    case "BorderProfil1":
                        Profil1Stroke.Stroke = bootstrapColorInfo;
                        break;

                    case "BorderProfil2":
                        Profil2Stroke.Stroke = bootstrapColorInfo;
                        break;

                    case "BorderProfil3":
                        Profil3Stroke.Stroke = bootstrapColorInfo;
                        break;

                    // Tutorial box A also swaps its text to the next tutorial step.
                    case "tutorialBoxA":
                        tutorialBoxAStroke.Stroke = bootstrapColorInfo;
                        tutorialBoxAText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxA2");
                        break;
                }
            }
        }

        /// <summary>
        /// This method is called, when dragged content leave the borders.
        /// </summary>
        /// <param name="sender">Type of sender is System.Windows.Controls.Border.</param>
        /// <param name="e">System.Windows.DragEventArgs.</param>
        private void DropContainer_DragLeave(object sender, DragEventArgs e)
        {
            // The pointer has left the slot, so a release now counts as a release outside any
            // slot.
            this.isInDropZone = false;

            Border border = sender as Border;

            if (border != null)
            {
                switch (border.Name)
                {
                    case "BorderProfil1":
                        // A dash array of exactly { 1000 } is how Field_Drop marks a filled slot.
                        // Only slots without that mark go back to grey, so filled slots keep their
                        // look.
                        if (!Profil1Stroke.StrokeDashArray.SequenceEqual(new DoubleCollection() { 1000 })) 
                        {
                            Profil1Stroke.Stroke = System.Windows.Media.Brushes.LightGray;
                        }
                        break;
                    case "BorderProfil2":
                        if (!Profil2Stroke.StrokeDashArray.SequenceEqual(new DoubleCollection() { 1000 }))
                        {
                            Profil2Stroke.Stroke = System.Windows.Media.Brushes.LightGray;
                        }
                        break;
                    case "BorderProfil3":
                        if (!Profil3Stroke.StrokeDashArray.SequenceEqual(new DoubleCollection() { 1000 }))
                        {
                            Profil3Stroke.Stroke = System.Windows.Media.Brushes.LightGray;
                        }
                        break;
                    // Box A reverts to grey and its first tutorial text only while the tutorial
                    // drop has not yet marked it.
                    case "tutorialBoxA":
                        if (!tutorialBoxAStroke.StrokeDashArray.SequenceEqual(new DoubleCollection() { 1000 }))
                        {
                            tutorialBoxAStroke.Stroke = System.Windows.Media.Brushes.Gray;
                            tutorialBoxAText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxA1");
                        }
                        break;
                }
               

                // Cleared so that a drop arriving after the pointer has left reaches the reset
                // branch of Field_Drop.
                nameOfActiveBorder = null;
            }
        }

        /// <summary>
        /// This method is called when mouse is down on border that contains firmware, which can be dragged.
        /// </summary>
        /// <param name="sender">Type of sender is System.Windows.Controls.Border. </param>
        /// <param name="e">Both event arguments are unsorted.</param>
        private void DragFirmware_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Border border = sender as Border;
            if (border != null)
            {
                // Stays true for the whole drag, because DoDragDrop blocks until the drop or the
                // cancel.
                this.isInnerWindowElement = true;

                border.BorderBrush = this.bootstrapColorInfo;
                
                // tutorialBoxB is the tutorial drag source; every other source border is expected
                // to carry a FirmwareSelectionInfo in its DataContext.
                if (border.Name != this.tutorialBoxB.Name)
                {
                    // Cached before the drag starts, because Field_Drop reads this field rather
                    // than the drag data.
                    cachedDetails = border?.DataContext as FirmwareSelectionInfo;
                    if (e.LeftButton == MouseButtonState.Pressed)
                        DragDrop.DoDragDrop(border, cachedDetails.Content, DragDropEffects.Copy);

                    // Runs only after the drag has finished, since DoDragDrop blocks. It restores
                    // the source border's normal brush.
                    border.BorderBrush = System.Windows.Media.Brushes.LightGray;

                }

                else
                {
                    
                    // The tutorial drag sends the plain string "tutorial" and leaves cachedDetails
                    // untouched, so Field_Drop takes its tutorial branch.
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        this.isDragged = true;
                        this.tutorialBoxBText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxB4");
                        this.tutorialBoxAText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxA1");
                        this.imageDragNDropTutorialPath.Visibility = Visibility.Visible;

                        DragDrop.DoDragDrop(border, "tutorial", DragDropEffects.Copy);
                    }

                    // Restores the tutorial source's grey border once the drag has returned.
                    border.BorderBrush = System.Windows.Media.Brushes.Gray;

                }



                // If GiveFeedback created a floating window during the drag, it is closed here.
                // The counter is reset so that the next drag builds a fresh window at the new
                // source's size.
                if (e.LeftButton == MouseButtonState.Released && counterForDragDropWindow != 0)
                {
                    _dragdropWindow.Close();
                    this.counterForDragDropWindow = 0;
                }
                this.isInnerWindowElement = false;

            }
        }

        /// <summary>
        /// This method is called by mousedown event, when mousebutton is released, but user hasn't dragged and drop content in border.
        /// </summary>
        /// <param name="sender">Type of sender is System.Windows.Controls.Border</param>
        /// <param name="e">Both event arguments are unsorted.</param>
        private void DragFirmware_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {

            // Called repeatedly during the drag. Once the left button is up and the pointer is
            // outside every slot, the drag ends without a drop, so the tutorial flag and the
            // cached entry are dropped.
            if (!e.KeyStates.HasFlag(DragDropKeyStates.LeftMouseButton) && !this.isInDropZone)
            {
                this.isDragged = false;
                if (this.cachedDetails != null)
                {
                    this.cachedDetails = null;
                }

            }
        }

        /// <summary>
        /// When content is dropped in a border, this method is called, and the border content will be set to the selected firmware
        /// </summary>
        /// <param name="sender">Type of sender is System.Windows.Controls.Border.</param>
        /// <param name="e">Both event arguments are unsorted.</param>
        private void Field_Drop(object sender, DragEventArgs e)
        {
            // Acts only for drags started by this view's own sources that end over a recognised
            // border. Anything else falls through to the stroke reset below.
            if (this.isInnerWindowElement && nameOfActiveBorder != null)
            {
                // A null cache means the tutorial drag. Only a drop on tutorial box A counts; on
                // any other border it changes nothing but the shared state reset.
                if (cachedDetails == null)
                {
                    if (nameOfActiveBorder == this.tutorialBoxA.Name)
                    {
                        this.tutorialBoxAText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxA3");
                        this.tutorialBoxBText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxB5");
                        // Completing the tutorial re-enables the intro button and moves to page 3,
                        // so the next click closes the busy indicator. The solid dash marks box A
                        // as done, so DragLeave no longer greys it.
                        this.NextBtnCloseBusyIndicator.IsEnabled = true;
                        this.manualPage = 3;
                        this.tutorialBoxAStroke.StrokeDashArray = new DoubleCollection { 1000 };
                        this.tutorialBoxAStroke.Stroke = Brushes.Gray;
                        this.isTutorialFinished = true;
                    }
                }
             else
                {
                    FirmwareSelectionInfo savedContent = this.cachedDetails;

                    // Labels containing "RTMIX" fill all three slots through RSCurrencyMix,
                    // whichever slot was the drop target.
                    if (savedContent.Label.Contains("RTMIX") && cachedDetails != null)
                    {
                        this.RSCurrencyMix(savedContent);
                    }
                    else
                    {
                        switch (nameOfActiveBorder)
                        {
                            case "BorderProfil1":

                                // The first time slot 1 holds exactly three characters, that
                                // content is remembered as the slot's original for undo and
                                // comparison.
                                if (this.oldCurrency[0] == null && this.Profil1.Content.ToString().Length == 3)
                                {
                                    this.oldCurrency[0] = this.Profil1.Content.ToString();
                                }

                                // Compares the first three characters of the new label with the
                                // remembered original. For example, with "EUR" remembered, a label
                                // starting "USD" shows "EUR" in oldProfil1, while one starting
                                // "EUR" clears it. The label needs at least three characters here,
                                // or Substring throws.
                                if (this.Profil1.Content.ToString().Length >= 3)
                                {
                                    if (savedContent.Label.ToString().Substring(0,3) != this.oldCurrency[0])
                                    {
                                        this.oldProfil1.Text = this.oldCurrency[0];
                                    }

                                    else
                                    {
                                        this.oldProfil1.Text = string.Empty;
                                    }
                                }

                                // Fills the slot with the label, version text, numeric Version as
                                // DataContext and description. The { 1000 } dash marks the slot as
                                // filled for DragLeave and the close icon enables undo.
                                this.Profil1.Content = savedContent.Label;
                                this.VersionProfil1.Text = savedContent.LabelVersion;
                                this.VersionProfil1.DataContext = savedContent.Version;
                                this.LabelDescriptionProfil1.Text = savedContent.LabelDescription;
                                this.Profil1Stroke.StrokeDashArray = new DoubleCollection { 1000 };
                                this.Profil1Stroke.Stroke = Brushes.LightGray;
                                this.CloseBtnProfil1.Visibility = Visibility.Visible;

                                // Re-evaluated because the slot's version text has just changed.
                                this.EnableNextButton();
                                break;

                            case "BorderProfil2":

                                // Same steps as slot 1, using index 1 of oldCurrency and the
                                // Profil2 controls.
                                if (this.oldCurrency[1] == null && this.Profil2.Content.ToString().Length == 3)
                                {
                                    this.oldCurrency[1] = this.Profil2.Content.ToString();
                                }

                                if (this.Profil2.Content.ToString().Length >= 3)
                                {
                                    if (savedContent.Label.ToString().Substring(0,3) != this.oldCurrency[1])
                                    {
                                        this.oldProfil2.Text = this.oldCurrency[1];
                                    }

                                    else
                                    {
                                        this.oldProfil2.Text = string.Empty;
                                    }
                                }

                                this.Profil2.Content = savedContent.Label;
                                this.VersionProfil2.Text = savedContent.LabelVersion;
                                this.VersionProfil2.DataContext = savedContent.Version;
                                this.LabelDescriptionProfil2.Text = savedContent.LabelDescription;
                                this.Profil2Stroke.StrokeDashArray = new DoubleCollection { 1000 };
                                this.CloseBtnProfil2.Visibility = Visibility.Visible;
                                this.Profil2Stroke.Stroke = Brushes.LightGray;

                                this.EnableNextButton();
                                break;

                            case "BorderProfil3":

                                // Same steps as slot 1, using index 2 of oldCurrency and the
                                // Profil3 controls.
                                if (this.oldCurrency[2] == null && this.Profil3.Content.ToString().Length == 3)
                                {
                                    this.oldCurrency[2] = this.Profil3.Content.ToString();
                                }

                                if (this.Profil3.Content.ToString().Length >= 3)
                                {
                                    if (savedContent.Label.ToString().Substring(0,3) != this.oldCurrency[2])
                                    {
                                        this.oldProfil3.Text = this.oldCurrency[2];
                                    }

                                    else
                                    {
                                        this.oldProfil3.Text = string.Empty;
                                    }
                                }

                                this.Profil3.Content = savedContent.Label;
                                this.VersionProfil3.Text = savedContent.LabelVersion;
                                this.VersionProfil3.DataContext = savedContent.Version;
                                this.LabelDescriptionProfil3.Text = savedContent.LabelDescription;
                                this.Profil3Stroke.StrokeDashArray = new DoubleCollection { 1000 };
                                this.Profil3Stroke.Stroke = Brushes.LightGray;
                                this.CloseBtnProfil3.Visibility = Visibility.Visible;

                                this.EnableNextButton();
                                break;
                        }
                    }
                }
             // Every drop handled here ends the drag, so all shared drag state goes back to idle.
             cachedDetails = null;
             isInDropZone = false;
             isInnerWindowElement = false;
             isDragged = false;
            }
            else
            {
                // A drop that was not accepted restores the default stroke colours of all four
                // targets, including slots that are already filled.
                this.Profil1Stroke.Stroke = Brushes.LightGray;
                this.Profil2Stroke.Stroke = Brushes.LightGray;
                this.Profil3Stroke.Stroke = Brushes.LightGray;
                this.tutorialBoxAStroke.Stroke = Brushes.Gray;
            }
        }

        /// <summary>
        /// e.Source is expected to be one of the three close icons; its name picks the slot.
        /// </summary>
        private void UndoFirmware_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image image = e.Source as Image;
            if (image != null)
            {
                string name = image.Name;
                // Zero replaces the slot's numeric version in its DataContext when the slot is
                // emptied.
                decimal emptyVersion = 0;

                switch (name)
                {
                    case "CloseBtnProfil1":
                        // Undo only works once the slot's original three-character content has
                        // been captured. Otherwise the slot stays as it is.
                        if (this.oldCurrency[0] != null)
                        {
                            this.Profil1.Content = this.oldCurrency[0];
                            this.VersionProfil1.Text = string.Empty;
                            this.VersionProfil1.DataContext = emptyVersion;
                            this.oldProfil1.Text = string.Empty;
                            this.LabelDescriptionProfil1.Text = string.Empty;
                            // The { 3, 2 } dash returns the slot to its empty look, so DragLeave
                            // greys it again.
                            this.Profil1Stroke.StrokeDashArray = new DoubleCollection { 3, 2 };
                            this.CloseBtnProfil1.Visibility = Visibility.Hidden;
                        }
                        break;

                    case "CloseBtnProfil2":
                        if (this.oldCurrency[1] != null)
                        {
                            this.Profil2.Content = this.oldCurrency[1];
                            this.VersionProfil2.Text = string.Empty;
                            this.VersionProfil2.DataContext = emptyVersion;
                            this.oldProfil2.Text = string.Empty;
                            this.LabelDescriptionProfil2.Text = string.Empty;
                            this.Profil2Stroke.StrokeDashArray = new DoubleCollection { 3, 2 };
                            this.CloseBtnProfil2.Visibility = Visibility.Hidden;
                        }
                        break;

                    case "CloseBtnProfil3":
                        if (this.oldCurrency[2] != null)
                        {
                            this.Profil3.Content = this.oldCurrency[2];
                            this.VersionProfil3.Text = string.Empty;
                            this.VersionProfil3.DataContext = emptyVersion;
                            this.oldProfil3.Text = string.Empty;
                            this.LabelDescriptionProfil3.Text = string.Empty;
                            this.Profil3Stroke.StrokeDashArray = new DoubleCollection { 3, 2 };
                            this.CloseBtnProfil3.Visibility = Visibility.Hidden;
                        }
                        break;

                }

                // Discards any entry still cached from an earlier drag.
                cachedDetails = null;

                // The slot's version text is now empty, so the button turns off if no other slot
                // has version text.
                this.EnableNextButton();
            }
        }

        /// <summary>
        /// This method is called after firmware labels change.
        /// </summary>
        public void EnableNextButton()
        {
            {
                // True when at least one slot shows a version. For example, only Profil2 filled
                // gives true, and all three emptied gives false.
                this.nextButton.IsEnabled = (this.VersionProfil1.Text != string.Empty || this.VersionProfil2.Text != string.Empty || this.VersionProfil3.Text != string.Empty);
            }
        }



        public void MarkBorderOnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // sender must be an Image; its name selects the slot to highlight and the close icon
            // to show at full opacity.
            Image senderBorder = sender as Image;

            switch (senderBorder.Name)
            {
                case "CloseBtnProfil1":
                    this.Profil1Stroke.Stroke = bootstrapColorInfo;
                    this.CloseBtnProfil1.Opacity = 1;
                    break;

                case "CloseBtnProfil2":
                    this.Profil2Stroke.Stroke = bootstrapColorInfo;
                    this.CloseBtnProfil2.Opacity = 1;
                    break;

                case "CloseBtnProfil3":
                    this.Profil3Stroke.Stroke = bootstrapColorInfo;
                    this.CloseBtnProfil3.Opacity = 1;
                    break;
            }
        }

        public void MarkBorderGray_MouseLeave(object sender, MouseEventArgs e)
        {
            // Reverses MarkBorderOnClose_MouseEnter: the slot goes back to LightGray and the icon
            // to 0.8 opacity.
            Image senderBorder = sender as Image;

            switch (senderBorder.Name)
            {
                case "CloseBtnProfil1":
                    this.Profil1Stroke.Stroke = System.Windows.Media.Brushes.LightGray;
                    this.CloseBtnProfil1.Opacity = 0.8;
                    break;

                case "CloseBtnProfil2":
                    this.Profil2Stroke.Stroke = System.Windows.Media.Brushes.LightGray;
                    this.CloseBtnProfil2.Opacity = 0.8;
                    break;

                case "CloseBtnProfil3":
                    this.Profil3Stroke.Stroke = System.Windows.Media.Brushes.LightGray;
                    this.CloseBtnProfil3.Opacity = 0.8;
                    break;
            }
        }

        public void DragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Called repeatedly for as long as the drag lasts.
            Border dragSource = sender as Border;

            //
            // Create Drag Drop Window when Feedback function was called for the first time
            //
            if (this.counterForDragDropWindow == 0)
            {
                CreateDragDropWindow(dragSource);
                this.counterForDragDropWindow++;
            }

            //
            // Set position of drag drop window
            //
            
            if (this.counterForDragDropWindow == 1)
            {
                // The WinForms cursor position is used because it is available in screen pixels
                // while the drag runs. Dividing by dpiFactor turns it into the window's Left and
                // Top.
                System.Drawing.Point position = System.Windows.Forms.Cursor.Position;
                _dragdropWindow.Left = position.X / this.dpiFactor;
                _dragdropWindow.Top = position.Y / this.dpiFactor;

                // UseDefaultCursors = false together with Handled stops WPF from replacing the
                // custom hand cursor with the standard drag cursor.
                Mouse.SetCursor(this.dragCursor);
                e.UseDefaultCursors = false;
                e.Handled = true;
            }
        }

        private void CreateDragDropWindow(Visual dragElement)
        {
            // Borderless, transparent, topmost and not in the taskbar. IsHitTestVisible and
            // AllowDrop are off so the window takes no part in hit testing or drop handling.
            _dragdropWindow = new Window
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                AllowDrop = false,
                Background = null,
                IsHitTestVisible = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                Topmost = true,
                ShowInTaskbar = false
            };
            // The VisualBrush paints a live copy of the source element at 95% of its size. For
            // example, a 200 x 80 border gives a 190 x 76 rectangle, and SizeToContent sizes the
            // window to match. dragElement must be a FrameworkElement for the casts to succeed.
            var r = new Rectangle
            {
                Width = ((FrameworkElement)dragElement).ActualWidth * 0.95,
                Height = ((FrameworkElement)dragElement).ActualHeight * 0.95,
                Fill = new VisualBrush(dragElement)
            };
            _dragdropWindow.Content = r;
            _dragdropWindow.Show();
        }

        private void RSCurrencyMix(FirmwareSelectionInfo savedContent)
        {
            // Splits the description on ';' and ','. Exactly three parts are needed, one per slot
            // in order.
            string[] labelSplitter = savedContent.LabelDescription.Split(new Char[] { ';', ',' });

            // All three slots capture their original three-character content before being
            // overwritten, so undo can still restore each of them.
            if (this.oldCurrency[0] == null && this.Profil1.Content.ToString().Length == 3)
            {
                this.oldCurrency[0] = this.Profil1.Content.ToString();
            }

            if (this.oldCurrency[1] == null && this.Profil2.Content.ToString().Length == 3)
            {
                this.oldCurrency[1] = this.Profil2.Content.ToString();
            }

            if (this.oldCurrency[2] == null && this.Profil3.Content.ToString().Length == 3)
            {
                this.oldCurrency[2] = this.Profil3.Content.ToString();
            }

            // Any other count leaves every slot unchanged. Because ',' also splits, "1,2;1,3;1,4"
            // gives six parts.
            if (labelSplitter.Length == 3)
            {
                decimal mixLabelVersion;

                // '.' becomes ',' before parsing as a German decimal, whatever the machine's
                // culture. A part that does not parse leaves that profile unchanged.
                if (decimal.TryParse(labelSplitter[0].Replace(".", ","), NumberStyles.Number, CultureInfo.GetCultureInfo("de-DE"), out mixLabelVersion))
                {
                    // The slot shows the raw part as version text and keeps the parsed decimal as
                    // DataContext. For example, "1.2" becomes "1,2" and parses to 1.2.
                    this.VersionProfil1.Text = labelSplitter[0];
                    this.VersionProfil1.DataContext = mixLabelVersion;
                    this.Profil1.Content = "RT MIX Verknüpfung";
                    this.Profil1Stroke.Stroke = this.bootstrapColorWarning;
                    this.CloseBtnProfil1.Visibility = Visibility.Visible;
                }

                // Same steps for slot 2, using the second part.
                if (decimal.TryParse(labelSplitter[1].Replace(".", ","), NumberStyles.Number, CultureInfo.GetCultureInfo("de-DE"), out mixLabelVersion))
                {
                    this.VersionProfil2.Text = labelSplitter[1];
                    this.VersionProfil2.DataContext = mixLabelVersion;
                    this.Profil2.Content = "RT MIX Verknüpfung";
                    this.Profil2Stroke.Stroke = this.bootstrapColorWarning;
                    this.CloseBtnProfil2.Visibility = Visibility.Visible;
                }

                // Same steps for slot 3, using the third part.
                if (decimal.TryParse(labelSplitter[2].Replace(".", ","), NumberStyles.Number, CultureInfo.GetCultureInfo("de-DE"), out mixLabelVersion))
                {
                    this.VersionProfil3.Text = labelSplitter[2];
                    this.VersionProfil3.DataContext = mixLabelVersion;
                    this.Profil3.Content = "RT MIX Verknüpfung";
                    this.Profil3Stroke.Stroke = this.bootstrapColorWarning;
                    this.CloseBtnProfil3.Visibility = Visibility.Visible;
                }
            }

            // Runs even when nothing was filled, so the button reflects the current version texts.
            this.EnableNextButton();
        }

        private void NextButtonBusyIndicator_Click(object sender, RoutedEventArgs e)
        {
            ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();
            // The DataContext is expected to be RsScaleFirmwareSelectionViewModel; its
            // HasUserAccepted and IsNotConnected drive the branches below.
            RsScaleFirmwareSelectionViewModel ViewModel = this.DataContext as RsScaleFirmwareSelectionViewModel;

            // Page 1 swaps the first description and image for the second. Next stays enabled only
            // if the user has not accepted yet.
            if (this.manualPage == 1)
            {
                this.Description1.Visibility = Visibility.Collapsed;
                this.ImageDescription1.Visibility = Visibility.Collapsed;
                this.Description2.Visibility = Visibility.Visible;
                this.ImageDescription2.Visibility = Visibility.Visible;
                this.NextBtnCloseBusyIndicator.IsEnabled = !ViewModel.HasUserAccepted;
                manualPage++;
            }

            else if (this.manualPage == 2)
            {
                // When connected and not yet accepted, the tutorial replaces the introduction and
                // Next stays off until the tutorial drop re-enables it. When already accepted, the
                // busy indicator closes directly.
                if (!ViewModel.IsNotConnected)
                {
                    if (!ViewModel.HasUserAccepted)
                    {
                        this.TutorialPanel.Visibility = Visibility.Visible;
                        this.IntroductionPanel.Visibility = Visibility.Collapsed;
                        this.NextBtnCloseBusyIndicator.IsEnabled = false;
                    }
                    
                    else
                    {
                        this.BusyIndicator.IsBusy = false;
                    }

                }

                else
                {
                    // When not connected, the retry controls appear. manualPage stays at 2, so a
                    // retry repeats this check.
                    this.RetryButton.Visibility = Visibility.Visible;
                    this.RetryText.Visibility = Visibility.Visible;
                }
                
            }
            
            else if (this.manualPage == 3)
            {
                // Page 3, reached through the finished tutorial, closes the busy indicator.
                this.BusyIndicator.IsBusy = false;
            }
        }

        private void TutorialBoxB_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover text changes only while no tutorial drag is running and the tutorial is not
            // yet finished.
            if (!this.isDragged && !this.isTutorialFinished)
            {
                this.tutorialBoxBText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxB2");
            }
        }

        private void TutorialBoxB_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the first box B text under the same conditions as MouseEnter.
            if (!this.isDragged && !this.isTutorialFinished)
            {
                this.tutorialBoxBText.Text = this.localizer.GetText("RsScaleR1DragAndDropTutorialBoxB1");
            }
        }

        private void RetryButton_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the Next handler. With manualPage still at 2, this re-runs the connection
            // check.
            this.NextButtonBusyIndicator_Click(sender, e);
        }
        
    }
}
