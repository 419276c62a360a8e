/*
 * Shows the annotation elements on a white canvas sized from fixed constants and lets them be
 * dragged. The constructor subscribes to every binding it is given; BuildPresentation stores the
 * panel, and BuildUI creates the template, hooks the drag and drop helper to the canvas mouse
 * events and draws. Each drawing asks the annotation service for the preview conversions, hands
 * them to the helper and rebuilds all stamps, so a change of page size or orientation is picked up
 * on the next redraw. Changes that arrive before BuildUI are ignored, since there is no canvas
 * yet.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.Utility;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The page preview of the annotation editor: each annotation element is drawn where it sits
    /// on the page, and dragging one moves it (the new position is written back by the drag and
    /// drop helper). The preview is redrawn when an observed feature changes.
    /// </summary>
    class AnnotationDrawingTile : TileBase, IMultiFeatureObserverTile
    {
        private ObserverMoleculeData _data;
        private VDAnnotationDrawingTemplate _control;
        private CanvasDragAndDrop _dragAndDrop = new CanvasDragAndDrop();
        private AnnotationPreviewConversions _preview;

        public AnnotationDrawingTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;

            // A null VerticalSpacing in the molecule keeps the base class's value.
            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }

            // Every binding, whatever its key, triggers a full redraw when its current value
            // changes.
            foreach (DataBindingBase binding in dataBindings.Values)
            {
                binding.PropertyChanged += DataBinding_PropertyChanged;
            }
        }

        public void BuildUI()
        {
            _control = new VDAnnotationDrawingTemplate();
            _control.DataContext = this;
            _control.AnnotationDrawingSurfaceBorder.Width = VDConstants.ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_WIDTH;
            _control.AnnotationDrawingSurfaceBorder.Height = VDConstants.ANNOTATION_DRAWING_SURFACE_DEFAULT_BORDER_HEIGHT;

            // DrawAnnotations reads the canvas Width and Height to build the preview conversions,
            // so they must be set before it runs.
            Canvas surface = _control.AnnotationDrawingSurface;
            surface.Width = VDConstants.ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_WIDTH;
            surface.Height = VDConstants.ANNOTATION_DRAWING_SURFACE_DEFAULT_CANVAS_HEIGHT;
            surface.Background = Brushes.White;

            _dragAndDrop.InitializeDragAndDrop(surface, _viewModelServices);
            surface.PreviewMouseLeftButtonDown += _dragAndDrop.Canvas_PreviewMouseLeftButtonDown;
            surface.PreviewMouseMove += _dragAndDrop.Canvas_PreviewMouseMove;
            surface.PreviewMouseLeftButtonUp += _dragAndDrop.Canvas_PreviewMouseLeftButtonUp;
            // Keys are taken from the template around the canvas rather than from the canvas
            // itself.
            _control.PreviewKeyDown += _dragAndDrop.ParentOfCanvas_PreviewKeyDown;

            _panel.Children.Add(_control);
            DrawAnnotations();
        }

        /// <summary>
        /// Places every element at its page position, scaled to the preview square of the page's
        /// size and orientation.
        /// </summary>
        private void DrawAnnotations()
        {
            AnnotationHandler annotationService = _viewModelServices.GetAnnotationService();
            Canvas surface = _control.AnnotationDrawingSurface;

            // The conversions map relative page positions to canvas points for the preview's paper
            // size and orientation within the canvas size; both unit constants are passed through
            // unchanged.
            _preview = annotationService.GetPreviewConversions(annotationService.GetPreviewOrientation(),
                                                                annotationService.GetPreviewPaperSize(annotationService.GetPreviewPaper()),
                                                                new Size(surface.Width, surface.Height),
                                                                VDConstants.ANNOTATION_SCREEN_UNITS_PER_INCH,
                                                                VDConstants.ANNOTATION_PAPER_UNITS_PER_INCH);
            // The helper gets the same conversions on each redraw, so dragged positions are
            // converted back with the current scale.
            _dragAndDrop.setupDragAndDrop(_preview);

            // All stamps are rebuilt from the element collection, so the old ones are cleared
            // first.
            surface.Children.Clear();
            int index = 0;
            foreach (AnnotationElement element in annotationService.GetAnnotation().GetAnnotationElementCol())
            {
                TextBlock stamp = new TextBlock();
                stamp.Text = element.TextDisplay;
                stamp.FontFamily = element.TextFontFamily;
                stamp.Cursor = System.Windows.Input.Cursors.SizeAll;
                stamp.RenderTransform = new RotateTransform(element.Angle);
                // The index is the element's position in the collection, which ties a dragged
                // stamp back to its element.
                stamp.Tag = new PositionData { currentIndex = index, justify = element.Justify, allowMove = true };

                // The stored position is the element's center (or its justified edge), so the
                // stamp is placed by half its size around it.
                stamp.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Point position = _preview.ReletiveToAbsolutePosition(new Point(element.XPosition, element.YPosition));
                // For example, an element mapped to canvas point (100, 50) whose stamp measures 40
                // by 10 gets left 80 and top 45.
                Canvas.SetLeft(stamp, position.X - stamp.DesiredSize.Width / 2);
                Canvas.SetTop(stamp, position.Y - stamp.DesiredSize.Height / 2);

                surface.Children.Add(stamp);
                index++;
            }
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentValue changes redraw; other property changes of the bindings are
            // ignored.
            if (e.PropertyName == "CurrentValue" && _control != null)
            {
                DrawAnnotations();
            }
        }

        public override void Deactivate()
        {
            // An unfinished drag is dropped when the tile is deactivated.
            _dragAndDrop.CancelDragAndDrop();
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_control != null)
            {
                _control.IsEnabled = IsEnabled;
            }
        }
    }
}
