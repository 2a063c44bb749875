using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RouletteMatrix
{
    /// <summary>
    /// Draws a small arrow on a sorted column header: up for ascending, down for descending.
    /// </summary>
    public class SortAdorner : Adorner
    {
        #region Private Variables

        // The same arrows as the window's HeaderTemplateArrowUp and HeaderTemplateArrowDown.
        private static readonly Geometry _arrowUp = Geometry.Parse("M 0,5 L 10,5 L 5,0 Z");
        private static readonly Geometry _arrowDown = Geometry.Parse("M 0,0 L 5,5 L 10,0 Z");

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the sort direction shown by the arrow.
        /// </summary>
        public ListSortDirection Direction { get; private set; }

        #endregion

        #region Constructor

        public SortAdorner(UIElement element, ListSortDirection direction)
            : base(element)
        {
            Direction = direction;
        }

        #endregion

        #region Methods

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // The arrow sits at the header's right edge, centred in its height.
            Size size = AdornedElement.RenderSize;
            drawingContext.PushTransform(new TranslateTransform(size.Width - 15, (size.Height - 5) / 2));
            drawingContext.DrawGeometry(Brushes.Gray, null,
                Direction == ListSortDirection.Ascending ? _arrowUp : _arrowDown);
            drawingContext.Pop();
        }

        #endregion
    }
}
