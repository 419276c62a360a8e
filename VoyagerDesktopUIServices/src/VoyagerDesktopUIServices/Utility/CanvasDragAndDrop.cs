/*
 * Lets the user drag annotation elements (text blocks and images) around a canvas, and on release
 * stores the new position through the annotation service. InitializeDragAndDrop and
 * setupDragAndDrop must supply the canvas, the services and the preview converter before any mouse
 * handler runs. A left-button press on a child element captures the mouse and records both the
 * element's Canvas.Left/Top and the pointer's canvas position. Each later move adds the pointer
 * delta to the element. Button-up turns the element's justified anchor point into relative units
 * and inches and saves both. The captured flag and the source element are shared by these
 * handlers; Escape or CancelDragAndDrop stop the move by releasing capture.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.View;
using VoyagerDesktopUIServices.View.Tiles;
using System.Windows.Media;

namespace VoyagerDesktopUIServices.Utility
{
    class CanvasDragAndDrop
    {
        private Canvas _drawingSurface;
        private IViewModelServices _viewModelServices;
        private AnnotationPreviewConversions _preview;
        
        /// <summary>
        /// True from a press on a child element until release or cancel; only PreviewMouseMove
        /// checks it.
        /// </summary>
        private bool captured;
        /// <summary>
        /// Running Canvas.Left/Top of the dragged element, updated by each move and read on release
        /// as its upper-left corner.
        /// </summary>
        private double ElementX;
        private double ElementY;
        /// <summary>
        /// Last pointer position relative to _drawingSurface, so each move applies only the delta
        /// since the previous event.
        /// </summary>
        private double CanvasX;
        private double CanvasY;
        /// <summary>
        /// Element pressed on; the move and button-up handlers both act on it.
        /// </summary>
        private UIElement source;

        public void InitializeDragAndDrop( Canvas drawingSurface, IViewModelServices viewModelServices)
        {
            _drawingSurface = drawingSurface;
            _viewModelServices = viewModelServices;
        }
        public void setupDragAndDrop(AnnotationPreviewConversions preview)
        {
            _preview = preview;
        }
             
        public void Canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source == _drawingSurface)
            {
                return;           //let the crop box handle the mouse down
            }

            // Capturing the element keeps move and button-up events coming to it even when the
            // pointer moves faster than the element and leaves its bounds.
            source = (UIElement)e.Source;
            Mouse.Capture(source);
            captured = true;

            // remember where mouse was pressed on the canvas and the location of the selected element
            ElementX = Canvas.GetLeft(source);
            ElementY = Canvas.GetTop(source);

            CanvasX = e.GetPosition(_drawingSurface).X;
            CanvasY = e.GetPosition(_drawingSurface).Y;
        }

        public void Canvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (captured)
            {   
                double newCanvasX = e.GetPosition(_drawingSurface).X;
                double newCanvasY = e.GetPosition(_drawingSurface).Y;

                // Example: element at Left 100, pointer was at 40 and is now at 55, so ElementX
                // becomes 115 and CanvasX 55, and the next delta is measured from 55.
                ElementX += (newCanvasX - CanvasX);
                Canvas.SetLeft(source, ElementX);
                CanvasX = newCanvasX;
                
                ElementY += (newCanvasY - CanvasY);
                Canvas.SetTop(source, ElementY);
                CanvasY = newCanvasY;
            }
        }

        public void Canvas_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int feature_id = 0;
            int justify;
            Transform canvasTransform;
            RotateTransform rotateTransform;

            // Only TextBlock and Image sources are expected to carry a PositionData Tag; any other
            // source just releases capture.
            TextBlock textBlock = source as TextBlock;
            Image image = source as Image;
            if (textBlock != null)
            {
                // A stamp that is not movable releases capture and returns here without saving, so
                // the click reaches the element.
                if (!((PositionData)textBlock.Tag).allowMove)
                {
                    Mouse.Capture(null);
                    captured = false;
                    return;         //allow click to go through
                }

                // currentIndex is the feature id passed to the annotation service, and justify is
                // a bit mask tested against the VDConstants flags below.
                feature_id = ((PositionData)textBlock.Tag).currentIndex;
                justify = ((PositionData)textBlock.Tag).justify;

                canvasTransform = textBlock.RenderTransform;
                rotateTransform = FindRotateTransform(canvasTransform);
            }
            else if (image != null)
            {
                if (!((PositionData)image.Tag).allowMove)
                {
                    Mouse.Capture(null);
                    captured = false;
                    return;         //allow click to go through
                }

                feature_id = ((PositionData)image.Tag).currentIndex;
                justify = ((PositionData)image.Tag).justify;

                canvasTransform = image.RenderTransform;

                rotateTransform = FindRotateTransform(image.RenderTransform);
            }
            else
            {
                Mouse.Capture(null);
                captured = false;
                return;
            }

            // The anchor starts at the dragged upper-left corner and is shifted below to the point
            // the justification names.
            Point upperLeftCorner = new Point(ElementX, ElementY);
            double rotation = 0;
            if (rotateTransform != null)
            {
                rotation = rotateTransform.Angle;
            }
            // The size, and the size with width and height swapped, are passed through the render
            // transform; the absolute components of these points give the rotated extents used in
            // the left, right, top and bottom offsets.
            Point width = canvasTransform.Transform(new Point(source.RenderSize.Width, source.RenderSize.Height));
            Point height = canvasTransform.Transform(new Point(source.RenderSize.Height, source.RenderSize.Width));
            bool leftJustify = (justify & VDConstants.ANNOTATION_LEFT_JUSTIFY) == VDConstants.ANNOTATION_LEFT_JUSTIFY;
            bool rightJustify = (justify & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY;
            bool topJustify = (justify & VDConstants.ANNOTATION_TOP_JUSTIFY) == VDConstants.ANNOTATION_TOP_JUSTIFY;
            bool bottomJustify = (justify & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY;



            
            // Example: a 200x50 element at (100,40) with no justification gets the anchor
            // (200,65), its center.
            if (justify == VDConstants.ANNOTATION_NO_JUSTIFY)           //center
            {
                upperLeftCorner.X += source.RenderSize.Width / 2;
                upperLeftCorner.Y += source.RenderSize.Height / 2;
            }
            else
            {
                if (leftJustify)
                {
                    // Only open ranges count here, so angles of exactly 0, 90, 180 or 270, and any
                    // angle outside 0 to 360, take the else branch.
                    if ((rotation > 90 && rotation < 180) || (rotation > 270 && rotation < 360))
                    {
                        upperLeftCorner.X += ((source.RenderSize.Width - Math.Abs(width.X)) / 2);
                    }
                    else
                    {
                        // Example: unrotated with an identity transform, height.Y equals the
                        // width, so the offset is 0 and the anchor is the left edge; the
                        // right-justify case below adds the full width instead.
                        upperLeftCorner.X += ((source.RenderSize.Width - Math.Abs(height.Y)) / 2);
                    }
                }
                else if (rightJustify)
                {
                    if ((rotation > 90 && rotation < 180) || (rotation > 270 && rotation < 360))
                    {
                        upperLeftCorner.X += ((source.RenderSize.Width + Math.Abs(width.X)) / 2);
                    }
                    else
                    {
                        upperLeftCorner.X += ((source.RenderSize.Width + Math.Abs(height.Y)) / 2);
                    }
                }
                else
                {
                    // Neither left nor right is set, so the anchor is centered horizontally.
                    upperLeftCorner.X += source.RenderSize.Width / 2;
                }

                if (topJustify)
                {
                    if ((rotation > 90 && rotation < 180) || (rotation > 270 && rotation < 360))
                    {
                        upperLeftCorner.Y += ((source.RenderSize.Height - Math.Abs(height.X)) / 2);
                    }
                    else
                    {
                        // Example: unrotated with an identity transform, width.Y equals the
                        // height, so top justification adds 0 and bottom justification adds the
                        // full height.
                        upperLeftCorner.Y += ((source.RenderSize.Height - Math.Abs(width.Y)) / 2);
                    }
                }
                else if (bottomJustify)
                {
                    if ((rotation > 90 && rotation < 180) || (rotation > 270 && rotation < 360))
                    {
                        upperLeftCorner.Y += ((source.RenderSize.Height + Math.Abs(height.X)) / 2);
                    }
                    else
                    {
                        upperLeftCorner.Y += ((source.RenderSize.Height + Math.Abs(width.Y)) / 2);
                    }                    
                }
                else
                {
                    upperLeftCorner.Y += source.RenderSize.Height / 2;
                }                
            }
            
            // The relative position is saved first, and then the same relative point is converted
            // to inches with the justification flags and saved separately.
            Point ms = _preview.AbsoluteToReletivePosition(upperLeftCorner);

            // Update Relative Position
            _viewModelServices.GetAnnotationService().SetReletivePosition(feature_id, ms);

            ms = _preview.ReletiveUnitsToInches(ms, leftJustify, rightJustify, topJustify, bottomJustify);

            // Update Relative Position Inches
            _viewModelServices.GetAnnotationService().SetReletivePositionInches(feature_id, ms);


            // Capture is released only after both positions are saved.
            Mouse.Capture(null);
            captured = false;
            return;
        }

        /// <summary>
        /// Expects a TransformGroup and returns its first RotateTransform child, or null when it
        /// has none.
        /// </summary>
        private RotateTransform FindRotateTransform(Transform renTransform)
        {
            TransformGroup tg = renTransform as TransformGroup;

            foreach (var item in tg.Children)
            {
                if (item is RotateTransform)
                    return (RotateTransform)item;
            }

            return null;
        }

        /// <summary>
        /// Stops a drag from outside the handlers; the element keeps the position it was last moved
        /// to.
        /// </summary>
        public void CancelDragAndDrop()
        {
            Mouse.Capture(null);
            captured = false;
        }

        public void ParentOfCanvas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // escape cancels the drag & drop
            if (e.Key == Key.Escape)
            {
                // Escape acts only during a drag, and the element is not moved back to where it
                // started.
                if (captured)
                {
                    Mouse.Capture(null);
                    captured = false;
                }
            }
        }

    }
}
