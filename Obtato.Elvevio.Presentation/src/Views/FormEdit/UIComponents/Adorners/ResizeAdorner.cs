namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Adorners
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Ink;
	using System.Windows.Media;
	using System.Windows.Automation.Peers;


	/// <summary>Provides an adorner for designer items that can be resized.</summary>
	public class ResizeAdorner : Adorner
	{
		private VisualCollection _visuals;
		/// <summary>
		/// The single chrome is the only visual child, and it takes the designed item as its
		/// DataContext so its bindings read that item.
		/// </summary>
		private ResizeChrome chrome;

		/// <summary>Gets the number of visual child elements within this element.</summary>
		/// <returns>The number of visual child elements for this element.</returns>
		protected override int VisualChildrenCount
		{
			get { return _visuals.Count; }
		}


		/// <summary>Initializes a new instance of the ResizeAdorner class.</summary>
		/// <param name="designerItem">The designer item.</param>
		public ResizeAdorner(ContentControl designerItem)
			: base(designerItem)
		{
			chrome = new ResizeChrome();

			_visuals = new VisualCollection(this);
			_visuals.Add(chrome);

			chrome.DataContext = designerItem;
		}

		/// <summary>When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.</summary>
		/// <param name="arrangeBounds">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			// The chrome is stretched over the whole adorned area, so its handles follow the
			// item's current size.
			chrome.Arrange(new Rect(arrangeBounds));

			return arrangeBounds;
		}

		/// <summary>Returns a child at the specified index from a collection of child elements.</summary>
		/// <param name="index">The zero-based index of the requested child element in the collection.</param>
		/// <returns>The requested child element. This should not return null; if the provided index is out of range, an exception is thrown.</returns>
		protected override Visual GetVisualChild(int index)
		{
			return _visuals[index];
		}
	}
}
