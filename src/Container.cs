/*
 * Holds the menu's slots on an inner canvas and moves and turns them as one group. x and y shift
 * the whole control through a translate transform, and rotation turns the canvas about its centre.
 * OnApplyTemplate builds both transforms from the current property values. It must run before
 * addChildAt, which needs the template canvas. setChildIndex only sets the Canvas z-index on the
 * element it is given.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System;

namespace CurveMenuPanel
{
    public class Container : Control
    {
		private TranslateTransform translateTransform = new TranslateTransform();
		
		/// <summary>
		/// Replaced in OnApplyTemplate by one built from rotation, which OnrotationChanged then
		/// drives.
		/// </summary>
		private RotateTransform rotateTransform = new RotateTransform();
		
		private Canvas LayoutRoot;
		
		
		 public Container()
        {
            DefaultStyleKey = typeof(Container);
        }
         
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();			

            LayoutRoot = GetTemplateChild<Canvas>("LayoutRoot");
			
			TransformGroup tGroup = new TransformGroup();
			var tf= RenderTransform as TransformGroup;
			// A group that doesn't hold translateTransform, e.g. one a style set, is replaced too.
			if(tf == null || !tf.Children.Contains(translateTransform)){
				this.RenderTransform = tGroup;
				
				translateTransform = new TranslateTransform(x, y); 
				tGroup.Children.Add(translateTransform);
			}
			// Shifts the control left by half its width and up by its full height. Together with
			// the first translate, this puts the control's bottom centre at (x, y). ActualWidth
			// and ActualHeight are read once here, so a later size change doesn't move this
			// offset.
			TranslateTransform tTranslateTransform = new TranslateTransform(); 
			tTranslateTransform.X=-ActualWidth/2;
			tTranslateTransform.Y=-ActualHeight;

			tGroup.Children.Add(tTranslateTransform); 
			
			var rf = RenderTransform as RotateTransform; 
			if(rf == null){
				rotateTransform = new RotateTransform(rotation);
				LayoutRoot.RenderTransform = rotateTransform;
			}
			
			// Turns the canvas about its own centre rather than its top-left corner.
			LayoutRoot.RenderTransformOrigin = new Point(0.5, 0.5);			
		}
		
		    
        /// <summary>
        /// Looks up a named template part. It throws a plain Exception naming the part when it is
        /// missing or not a T, so a template without it fails inside OnApplyTemplate.
        /// </summary>
        private T GetTemplateChild<T>(String childName) where T : DependencyObject
        {
            var childPart = GetTemplateChild(childName) as T;
            if (childPart == null)
            {
                throw new Exception(String.Format("Couldn't find {0}", childName));
            }
            return childPart;
        }
        
		
		
		
		/// <summary>
		/// LayoutRoot is null until OnApplyTemplate has run. Among the canvas children, a higher
		/// zIndex draws above a lower one.
		/// </summary>
		public void addChildAt(FrameworkElement element,int zIndex)
		{
			LayoutRoot.Children.Add(element);
			element.SetValue(Canvas.ZIndexProperty, zIndex);
		}
		
		/// <summary>
		/// Changes only the stacking order; it doesn't add the element to the canvas.
		/// </summary>
		public void setChildIndex(FrameworkElement element, int zIndex)
		{
			element.SetValue(Canvas.ZIndexProperty, zIndex);
		}

		/// <summary>
		/// x and y both default to 0, and each change is written straight to the translate
		/// transform.
		/// </summary>
		public static readonly DependencyProperty xProperty = 
            DependencyProperty.Register("x", typeof(double), typeof(Container), new PropertyMetadata(0d, OnxChanged));

        public double x
        {
            get { return (double)GetValue(xProperty); }
            set { SetValue(xProperty, value); }
        }

        private static void OnxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Container).OnxChanged(e);
        }

        /// <summary>
        /// x and y set before OnApplyTemplate are carried over to the transform it makes.
        /// </summary>
        protected virtual void OnxChanged(DependencyPropertyChangedEventArgs e)
        {
			translateTransform.X = (double)e.NewValue;
		}
		
		 public static readonly DependencyProperty yProperty = 
            DependencyProperty.Register("y", typeof(double), typeof(Container), new PropertyMetadata(0d, OnyChanged));

        public double y
        {
            get { return (double)GetValue(yProperty); }
            set { SetValue(yProperty, value); }
        }

        private static void OnyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Container).OnyChanged(e);
        }

        protected virtual void OnyChanged(DependencyPropertyChangedEventArgs e)
        {
			translateTransform.Y = (double)e.NewValue;
		}
		
		
		 /// <summary>
		 /// The value is passed as RotateTransform.Angle, which is in degrees.
		 /// </summary>
		 public static readonly DependencyProperty rotationProperty = 
            DependencyProperty.Register("rotation", typeof(double), typeof(Container), new PropertyMetadata(0d, OnrotationChanged));

        public double rotation
        {
            get { return (double)GetValue(rotationProperty); }
            set { SetValue(rotationProperty, value); }
        }

        private static void OnrotationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Container).OnrotationChanged(e);
        }

        protected virtual void OnrotationChanged(DependencyPropertyChangedEventArgs e)
        {
			rotateTransform.Angle = (double)e.NewValue;
		}
	}
}
