using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CurveMenuPanel
{
	/// <summary>
	/// One recycled slot of CurveMenuPanel: a picture centred on the item's origin, with its
	/// caption below. One RenderTransform scales, then rotates, then translates it about that origin.
	/// </summary>
	public class CurveMenuItem : Control
	{
		public bool IsInit { get; private set; }
		
		/// <summary>
		/// The slot's position; render() moves it by ±_itemCount when it recycles the slot.
		/// </summary>
		public int pos { get; set; }
		
		private Canvas LayoutRoot;
		
		private Image img;
		private TextBlock captionText;
		
		private ItemData _myItemData;
		private double _scale = 1;
		private double _rotationY = 0;
		private double _itemWidth = 75;
		private bool _captionEnabled = true;
		private double _captionDistance = 0;
		
		private ScaleTransform scaleTransform = new ScaleTransform();
		private RotateTransform rotateTransform = new RotateTransform();
		private TranslateTransform translateTransform = new TranslateTransform();
		
		public CurveMenuItem(int pos)
		{
			DefaultStyleKey = typeof(CurveMenuItem);
			this.pos = pos;
			
			TransformGroup tGroup = new TransformGroup();
			tGroup.Children.Add(scaleTransform);
			tGroup.Children.Add(rotateTransform);
			tGroup.Children.Add(translateTransform);
			RenderTransform = tGroup;
		}
		
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			
			LayoutRoot = GetTemplateChild<Canvas>("LayoutRoot");
			IsInit = true;
		}
		
		private T GetTemplateChild<T>(String childName) where T : DependencyObject
		{
			var childPart = GetTemplateChild(childName) as T;
			if (childPart == null)
			{
				throw new Exception(String.Format("Couldn't find {0}", childName));
			}
			return childPart;
		}
		
		public bool IsImgNull
		{
			get { return img == null; }
		}
		
		/// <summary>
		/// Makes the picture and the caption; needs the template applied.
		/// </summary>
		public void BuildUI()
		{
			img = new Image();
			img.Stretch = Stretch.Uniform;
			captionText = new TextBlock();
			captionText.TextAlignment = TextAlignment.Center;
			captionText.TextWrapping = TextWrapping.Wrap;
			LayoutRoot.Children.Add(img);
			LayoutRoot.Children.Add(captionText);
			showItemData();
			layoutUI();
		}
		
		private void showItemData()
		{
			img.Source = new BitmapImage(new Uri(_myItemData.image, UriKind.RelativeOrAbsolute));
			captionText.Text = _myItemData.caption;
		}
		
		/// <summary>
		/// The picture is ItemWidth wide and high about the origin; the caption, as wide, starts
		/// CaptionDistance below it.
		/// </summary>
		private void layoutUI()
		{
			img.Width = _itemWidth;
			img.Height = _itemWidth;
			Canvas.SetLeft(img, -_itemWidth / 2);
			Canvas.SetTop(img, -_itemWidth / 2);
			captionText.Width = _itemWidth;
			Canvas.SetLeft(captionText, -_itemWidth / 2);
			Canvas.SetTop(captionText, _itemWidth / 2 + _captionDistance);
			captionText.Visibility = _captionEnabled ? Visibility.Visible : Visibility.Collapsed;
		}
		
		/// <summary>
		/// WPF has no PlaneProjection, so the Y tilt foreshortens the width by cos(RotationY).
		/// </summary>
		private void scale()
		{
			scaleTransform.ScaleX = _scale * Math.Cos(_rotationY * Math.PI / 180);
			scaleTransform.ScaleY = _scale;
		}
		
		public ItemData MyItemData
		{
			get { return _myItemData; }
			set
			{
				_myItemData = value;
				if (!IsImgNull)
				{
					showItemData();
				}
			}
		}
		
		public double x
		{
			get { return translateTransform.X; }
			set { translateTransform.X = value; }
		}
		
		public double y
		{
			get { return translateTransform.Y; }
			set { translateTransform.Y = value; }
		}
		
		public double rotation
		{
			get { return rotateTransform.Angle; }
			set { rotateTransform.Angle = value; }
		}
		
		public double Scale
		{
			get { return _scale; }
			set { _scale = value; scale(); }
		}
		
		public double RotationY
		{
			get { return _rotationY; }
			set { _rotationY = value; scale(); }
		}
		
		public double alpha
		{
			get { return Opacity; }
			set { Opacity = value; }
		}
		
		/// <summary>
		/// A hidden slot is Collapsed, so it takes no click.
		/// </summary>
		public bool visible
		{
			get { return Visibility == Visibility.Visible; }
			set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}
		
		public double ItemWidth
		{
			get { return _itemWidth; }
			set
			{
				_itemWidth = value;
				if (!IsImgNull)
				{
					layoutUI();
				}
			}
		}
		
		public bool CaptionEnabled
		{
			get { return _captionEnabled; }
			set
			{
				_captionEnabled = value;
				if (!IsImgNull)
				{
					layoutUI();
				}
			}
		}
		
		public double CaptionDistance
		{
			get { return _captionDistance; }
			set
			{
				_captionDistance = value;
				if (!IsImgNull)
				{
					layoutUI();
				}
			}
		}
	}
}
