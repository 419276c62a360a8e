using System;
using System.Windows;

using static ObbeNo.DataModelIdsClr;

using VoyagerDesktopUIServices.View;

namespace VoyagerDesktopUIServices.Utility
{
    /// <summary>
    /// Converts between the three ways the annotation editor places an annotation: points on the
    /// preview canvas (screen units), relative units (the page is ANNOTATION_RELATIVE_UNITS wide
    /// and high with 0,0 at its centre) and distances on paper (in 1/ANNOTATION_INT_DOUBLE_DECIMALS
    /// inch, measured from the edge the annotation is justified to, or from the centre). The page,
    /// in the preview orientation, is drawn as large as fits and centred in the preview square.
    /// </summary>
    public class AnnotationPreviewConversions
    {
        /// <summary>
        /// Distance kept from a page edge when an annotation is justified to it.
        /// </summary>
        private const double JUSTIFIED_MARGIN_INCHES = 0.25;

        private readonly Size _pageInches;
        private readonly Rect _pageOnCanvas;

        public AnnotationPreviewConversions(ValueEnum previewOrientation, Size paperSize, Size previewSquareSize,
                                            double screenUnitsPerInch, double paperUnitsPerInch)
        {
            double widthInches = paperSize.Width / paperUnitsPerInch;
            double heightInches = paperSize.Height / paperUnitsPerInch;
            if (previewOrientation != ValueEnum.portrait)
            {
                double swap = widthInches;
                widthInches = heightInches;
                heightInches = swap;
            }
            _pageInches = new Size(widthInches, heightInches);

            double scale = Math.Min(previewSquareSize.Width / (widthInches * screenUnitsPerInch),
                                    previewSquareSize.Height / (heightInches * screenUnitsPerInch));
            double pageWidth = widthInches * screenUnitsPerInch * scale;
            double pageHeight = heightInches * screenUnitsPerInch * scale;
            _pageOnCanvas = new Rect((previewSquareSize.Width - pageWidth) / 2, (previewSquareSize.Height - pageHeight) / 2, pageWidth, pageHeight);
        }

        public Point AbsoluteToReletivePosition(Point canvasPoint)
        {
            return new Point(
                (canvasPoint.X - _pageOnCanvas.Left) / _pageOnCanvas.Width * VDConstants.ANNOTATION_RELATIVE_UNITS - VDConstants.ANNOTATION_HALF_RELATIVE_UNITS,
                (canvasPoint.Y - _pageOnCanvas.Top) / _pageOnCanvas.Height * VDConstants.ANNOTATION_RELATIVE_UNITS - VDConstants.ANNOTATION_HALF_RELATIVE_UNITS);
        }

        public Point ReletiveToAbsolutePosition(Point relativePoint)
        {
            return new Point(
                _pageOnCanvas.Left + (relativePoint.X + VDConstants.ANNOTATION_HALF_RELATIVE_UNITS) / VDConstants.ANNOTATION_RELATIVE_UNITS * _pageOnCanvas.Width,
                _pageOnCanvas.Top + (relativePoint.Y + VDConstants.ANNOTATION_HALF_RELATIVE_UNITS) / VDConstants.ANNOTATION_RELATIVE_UNITS * _pageOnCanvas.Height);
        }

        /// <summary>
        /// The distance on paper of a relative position: from the left or right edge, the top or
        /// bottom edge, or the centre for an axis that is not justified.
        /// </summary>
        public Point ReletiveUnitsToInches(Point relativePoint, bool leftJustify, bool rightJustify, bool topJustify, bool bottomJustify)
        {
            double x = leftJustify ? relativePoint.X + VDConstants.ANNOTATION_HALF_RELATIVE_UNITS
                     : rightJustify ? VDConstants.ANNOTATION_HALF_RELATIVE_UNITS - relativePoint.X
                     : relativePoint.X;
            double y = topJustify ? relativePoint.Y + VDConstants.ANNOTATION_HALF_RELATIVE_UNITS
                     : bottomJustify ? VDConstants.ANNOTATION_HALF_RELATIVE_UNITS - relativePoint.Y
                     : relativePoint.Y;
            return new Point(
                x / VDConstants.ANNOTATION_RELATIVE_UNITS * _pageInches.Width * VDConstants.ANNOTATION_INT_DOUBLE_DECIMALS,
                y / VDConstants.ANNOTATION_RELATIVE_UNITS * _pageInches.Height * VDConstants.ANNOTATION_INT_DOUBLE_DECIMALS);
        }

        /// <summary>
        /// The justified margin in relative units, across (Width) and down (Height) the page.
        /// </summary>
        public Size GetMarginsInReletiveUnits()
        {
            return new Size(JUSTIFIED_MARGIN_INCHES / _pageInches.Width * VDConstants.ANNOTATION_RELATIVE_UNITS,
                            JUSTIFIED_MARGIN_INCHES / _pageInches.Height * VDConstants.ANNOTATION_RELATIVE_UNITS);
        }
    }

    /// <summary>
    /// What an annotation drawn on the preview canvas carries in its Tag: its element index, its
    /// justification and whether it may be dragged.
    /// </summary>
    public class PositionData
    {
        public int currentIndex;
        public int justify;
        public bool allowMove;
    }
}
