/*
 * Lays out a fixed set of eleven CurveMenuItem slots inside a Container, along a circular arc or
 * along a straight line when Curvature is 0. A list of ItemData of any length scrolls through
 * these slots as CurrentPosition changes. OnApplyTemplate adds the Container; the caller then
 * fills itemDataList and calls buildScreen, which creates the slots, runs size() to work out the
 * arc and hooks render() to every rendered frame. Each frame render() recycles slots that ran off
 * one end, places each slot through getPosition, restacks them and publishes the centre slot as
 * CurrItemData. Clicking a slot calls moveToItem, which tweens CurrentPosition toward it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CurveMenuPanel
{
	public class CurveMenuPanel : Control
	{
		private bool IsInit = false;
		private Container _container;
	
		/// <summary>
		/// These fields start at the same values as the matching dependency property defaults,
		/// because the change callbacks that copy into them run only when a value changes.
		/// </summary>
		private double _curvature = 20;
		/// <summary>
		/// Scroll position in slot units, copied from CurrentPosition. A slot is centred when its
		/// pos minus this value equals _oddItemCount.
		/// </summary>
		public double _currentPosition = 0;
		private double _itemDistance = 70;
		private double _middleItemDistance = 150;
		private double _middleItemScale = 1.5;
		private double _itemScaleRatio = 0.5;
		private double _itemAlpha = 0.51;	
		private double _itemWidth = 75;	
		private bool _infiniteScrollEnabled = true;
		/// <summary>
		/// getPosition assumes _itemCount equals 2 * _oddItemCount + 1, as 11 and 5 do, so that
		/// slot _oddItemCount is the exact middle.
		/// </summary>
		private int _itemCount = 11;
		protected bool _captionEnabled = true;
		protected bool _captionPersisted = true;
		/// <summary>
		/// The tail and head indices mark the data entries just after the last slot and just before
		/// the first slot; render() hands these out when a slot wraps.
		/// </summary>
		private int _tailItemIndex = 0;
		
		private double BASE_ROTATION = 0;
		private double TIME_LIMIT_L = 0;
		private double TIME_LIMIT_R = 0;
		private double SIDE_ROTATION = 0;
		private double max_roationy = 60;
		
		private int _headItemIndex = 0;
		private double BASE_RADIUS = 0;
		private double _mouseDownPosition = 0;
		protected string _captionSkin = "";
		private double MIDDLE_ROTATION = 0;
		private int _oddItemCount = 5;
		
		private double _transitionTime = 1.5;
			
		private double _mouseDownX = 0;
		private double _mouseDownY = 0;
		
		public List<ItemData> itemDataList;	

		/// <summary>
		/// Half-open range of scroll positions that map to list entries without wrapping. It is
		/// used to hide slots and to clamp moveToItem when infinite scroll is off.
		/// </summary>
		protected double _itemIndexLimitL = 0;
		protected double _itemIndexLimitR = 0;
		
		protected double _currentItemIndex = 0;
		
		private List<CurveMenuItem> _screenObjectList;

		/// <summary>
		/// Fixed stage size; size() places the Container's x at half the width and its y relative
		/// to half the height.
		/// </summary>
		private double width = 4;
		private double height = 3;
		private CurveMenuItem _currentItem;
		protected int _direction = 1;
		
		
		private Canvas LayoutRoot;
		
		
		public CurveMenuPanel()
        {
            DefaultStyleKey = typeof(CurveMenuPanel);
        }
		
		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();  

            LayoutRoot = GetTemplateChild<Canvas>("LayoutRoot");
			init();
		
			// size() returns at once until this is set. Property changes made before the template
			// only update the fields.
			IsInit =true;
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
		
		/// <summary>
		/// buildScreen and size() both use _container, so this must run first.
		/// </summary>
		protected void init()
		{
			_container = new Container();
			LayoutRoot.Children.Add(_container);
		}
		
		/// <summary>
		/// Needs an applied template and a non-empty itemDataList; with an empty list the modulo
		/// below divides by zero. With 20 entries the head starts at 14 and the tail at 15. Slots 0
		/// to 10 then take entries 15 to 19 and 0 to 5, which puts entry 0 in middle slot 5. The
		/// tail ends at 6, one past the last slot.
		/// </summary>
		public void buildScreen()
		{			
			_headItemIndex = itemDataList.Count - 1 - _oddItemCount;
			if (_headItemIndex < 0)
			{
				// Wraps a negative start index for lists shorter than the visible fan, however far
				// below -Count it lies.
				_headItemIndex = (itemDataList.Count + _headItemIndex % itemDataList.Count) % itemDataList.Count;
			}
			_tailItemIndex = itemDataList.Count - _oddItemCount;
			if (_tailItemIndex < 0)
			{
				_tailItemIndex = (itemDataList.Count +_tailItemIndex % itemDataList.Count) % itemDataList.Count;
			}
			_screenObjectList = new List<CurveMenuItem>();
			for (int i = 0; i < _itemCount; i++)
			{
				var cmi = new CurveMenuItem(i);
				var itemData = itemDataList[_tailItemIndex];
				cmi.MyItemData = itemData;
				// With infinite scroll off, the slots left of the middle start hidden, since entry
				// 0 sits in the middle.
				if (!_infiniteScrollEnabled && i - _oddItemCount < 0)
				{
					cmi.visible = false;
				}
				cmi.MouseLeftButtonUp += cmi_MouseLeftButtonUp;
				_screenObjectList.Add(cmi);				
				// Every slot starts at z-index 0; render() sets the real stacking on the first
				// frame.
				_container.addChildAt(cmi, 0);
				// A list shorter than eleven entries repeats across the slots.
				if (_tailItemIndex < itemDataList.Count - 1)
				{
					_tailItemIndex++;
				}
				else
					_tailItemIndex = 0;				
			}
			
			// Applies the new slots' templates so that size() reaches them.
			UpdateLayout();
			size();
			
			// From here on, render() runs on every frame.
			System.Windows.Media.CompositionTarget.Rendering += CompositionTarget_Rendering;
		}

		void cmi_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var cmi = sender as CurveMenuItem;
			// The target position puts the clicked slot at the centre index. For example, a slot
			// at pos 7 gives a target of 2.
			moveToItem(cmi.pos - _oddItemCount);
		}

		/// <summary>
		/// Works out the arc from Curvature and the distances, then centres the Container so the
		/// middle slot stands upright. It then places each slot whose IsInit is true and sets its
		/// visibility.
		/// </summary>
		protected void size()
		{
			if (!IsInit || _screenObjectList == null)
			{
				return;
			}
			int i = 0;
			if (_curvature == 0)
			{
			}
			else
			{				
				// The span from slot 0 to slot 10 is (_oddItemCount-1)*_itemDistance +
				// _middleItemDistance, 430 by default, and is made |Curvature| percent of a full
				// circle. Curvature 20 gives a circumference of 2150 and a radius of about 342. At
				// Curvature 0 the radius keeps its last value, but getPosition overrides x and y.
				BASE_RADIUS = 100/Math.Abs(_curvature) * ((_oddItemCount-1) * _itemDistance + _middleItemDistance) / Math.PI * 0.5;				
			}
			
			// The angle of that span: 20 gives 0.4π, or 72 degrees.
			BASE_ROTATION = Math.PI * 2 * Math.Abs(_curvature) / 100;
			
			// Half the span angle per unit of span length, times the gap: about 0.219 rad per
			// middle step and 0.102 rad per side step. Four side steps, two middle steps and four
			// more side steps make up the whole 72 degrees.
			MIDDLE_ROTATION = BASE_ROTATION * 0.5 / ((_oddItemCount-1) * _itemDistance + _middleItemDistance) * _middleItemDistance;
			
			SIDE_ROTATION = BASE_ROTATION * 0.5 / ((_oddItemCount-1) * _itemDistance + _middleItemDistance) * _itemDistance;
			
			// Indices strictly between these two bounds, 4 and 6 by default, use the middle
			// spacing and the middle scale.
			TIME_LIMIT_L = _oddItemCount - 1;
			
			TIME_LIMIT_R = _oddItemCount + 1;
			

			_container.x = width / 2;
			
			if (_curvature > 0)
			{
				// The container turns back by half the span angle so the middle slot, at +36
				// degrees by default, stands at the top. The circle's centre drops one radius
				// below the stage middle.
				_container.rotation = -BASE_ROTATION / Math.PI * 90;
				
				_container.y = height / 2 + BASE_RADIUS;
			}
			else if (_curvature < 0)
			{
				
				// Negative curvature is the mirror case. The container turns half a circle
				// further, its centre sits one radius above the middle and getPosition negates the
				// angle.
				_container.rotation = BASE_ROTATION / Math.PI * 90 + 180;
				
				_container.y = height / 2 - BASE_RADIUS;				
			}
			else
			{
				_container.rotation = 0;				
				_container.y = height / 2 ;
			}
			
			// Example: with CurrentPosition 3, the centre showing id 3 and 20 entries, the range
			// is 0 to 20.
			_itemIndexLimitL = Math.Round(_currentPosition) - _currentItemIndex;
			
			_itemIndexLimitR = Math.Round(_currentPosition) + itemDataList.Count - _currentItemIndex;
			for (i = 0; i < _itemCount; i++)
			{
				var obj = _screenObjectList[i];
				
				// Slots whose IsInit is still false are skipped here; render() places them once it
				// becomes true.
				if (obj.IsInit)
				{
					var position = getPosition(obj.pos - _currentPosition);
				
					obj.Scale = position.s;
					
					obj.rotation = position.r;
					
					obj.x = position.x;
					
					obj.y = position.y;
					
					obj.alpha = position.a;
					
					obj.ItemWidth = _itemWidth;
					
					obj.CaptionEnabled = CaptionEnabled;
					
					obj.CaptionDistance = CaptionDistance;
					
					
					// Outside infinite scroll, a slot shows only when pos - _oddItemCount lies in
					// the limit range, the same test render() applies.
					if(_infiniteScrollEnabled){
						
						obj.visible = true;
						
					} else if (obj.pos >= _itemIndexLimitL + _oddItemCount && obj.pos < _itemIndexLimitR + _oddItemCount){
						
						obj.visible = true;
						
					} else {
						
						obj.visible = false;
						
					} 				
				}
			}
		}
		
		private void CompositionTarget_Rendering(object sender, EventArgs e)
		{
			render();
		}
		
		/// <summary>
		/// For each slot, computes index = pos - _currentPosition and wraps the slot if it has left
		/// the window 0 to _itemCount-1. It then places the slot and sorts it into the front or
		/// behind group for stacking.
		/// </summary>
		protected void render()
		{			
			var i = 0;
			CurveMenuItem item;
			
			double index;
			double index2;
			
			ItemPosition position;
			
			var front_list = new List<CurveMenuItem>();
			var behind_list = new List<CurveMenuItem>();
			
			for (i = 0; i < _itemCount; i++)
			{	
				item = _screenObjectList[i];
				
				index = item.pos - _currentPosition;
				
				index2 = 0;
				
				// A slot more than half a step left of position 0 jumps _itemCount places to the
				// right and takes the tail entry. Head and tail then step forward together.
				// Example: scrolling to 0.6 moves the pos 0 slot to pos 11, index 10.4, gives it
				// entry 6 and leaves head 15 and tail 7. A slot moves at most one lap per frame.
				if (index < -0.5)
				{					
					item.pos = item.pos + _itemCount;
					if (item.IsInit)
					{
						item.MyItemData = itemDataList[_tailItemIndex];
					}
					_headItemIndex++;
					if (!(_headItemIndex < itemDataList.Count))
					{
						_headItemIndex -= itemDataList.Count;
					}
					
					_tailItemIndex++;
					if (!(_tailItemIndex < itemDataList.Count))
					{
						_tailItemIndex -= itemDataList.Count;
					}
				}
				else if (index > _itemCount - 0.5)
				{
					// The mirror case: the slot jumps _itemCount places to the left and takes the
					// head entry, then head and tail step back with wraparound.
					item.pos = item.pos - _itemCount;
					if (item.IsInit)
					{
						item.MyItemData = itemDataList[_headItemIndex];
					}
					_headItemIndex--;
					if (_headItemIndex < 0)
					{
						_headItemIndex = itemDataList.Count + _headItemIndex;
					}
					_tailItemIndex--;
					if (_tailItemIndex < 0)
					{
						_tailItemIndex = itemDataList.Count + _tailItemIndex;
					}
				}
				// A wrapped slot is placed and stacked by its new pos this same frame.
				index = item.pos - _currentPosition;
				
				if (item.IsInit)
				{
					// Builds the slot's visuals the first time it is placed while it has no image.
					if (item.IsImgNull)
					{
						item.BuildUI();
					}
					
					position = getPosition(index);
					
					item.x = position.x;
					
					item.y = position.y;
					
					item.rotation = position.r;
					
					item.alpha = position.a;
					
					item.Scale = position.s;
					
					item.RotationY = position.ry;
				}
				
				if (!_infiniteScrollEnabled)
				{
					// index2 is the scroll position that would centre this slot.
					index2 = item.pos - _oddItemCount;
					if (index2 < _itemIndexLimitR && index2 >= _itemIndexLimitL)
					{
						item.visible = true;
					}
					else
					{
						item.visible = false;
					}
				}
				
				// Slots more than half a step right of centre go behind; the centre slot and the
				// slots left of it go in front.
				if (index > _oddItemCount + 0.5)
				{					
					behind_list.Add(item);
				}
				else
				{
					front_list.Add(item);
				}
				
			}
			
			
			var orderIndex = 0;
			// Front slots stack from the centre outward: the highest pos gets z-index 0 and each
			// slot further left is one lower. Behind slots start at -100, with the slot nearest
			// the centre highest, so every right-hand slot draws under every front slot.
			var frontObjs = from f in front_list orderby f.pos descending select f ;
			var behindObjs = from f in behind_list orderby f.pos select f ;
			foreach (var obj in frontObjs)
			{
				_container.setChildIndex(obj, orderIndex);
				orderIndex--;
			}
			orderIndex = -100;
			foreach (var obj in behindObjs)
			{				
				_container.setChildIndex(obj, orderIndex);
				orderIndex--;
			}
			
			// The first front slot, at or just left of centre, is the current item. The queries
			// are deferred, so Count and ElementAt sort the list again.
			if (frontObjs.Count() > 0)
			{
				_currentItem = frontObjs.ElementAt(0);
				if (_currentItem.MyItemData != null)
				{
					_currentItemIndex = _currentItem.MyItemData.id;
				}
				CurrItemData = _currentItem.MyItemData;
			}
		}

		
		/// <summary>
		/// Maps a fractional slot index to scale, angle, offset, alpha and Y turn, with the angle
		/// returned in degrees. Index 0 is the left end and _oddItemCount is the centre.
		/// </summary>
		private ItemPosition getPosition(double index)
		{
			ItemPosition position = new ItemPosition();	
			
			position.s = 1;
			position.r = 0;
			position.a = 1;
			
			if (index < TIME_LIMIT_L)
			{
				position.r = index * SIDE_ROTATION;

				// Scale runs linearly from _itemScaleRatio at index 0 to 1 at TIME_LIMIT_L. For
				// example, index 2 gives 0.5*2/4 + 2/4 = 0.75.
				position.s = _itemScaleRatio * (TIME_LIMIT_L - index) / TIME_LIMIT_L + index / TIME_LIMIT_L;
			}
			else if (index >= TIME_LIMIT_R)
			{				
				// Continues from the angle at TIME_LIMIT_R. Scale mirrors the left band, 1 at
				// index 6 and _itemScaleRatio at index 10; this depends on _itemCount - 1
				// equalling TIME_LIMIT_L + TIME_LIMIT_R.
				position.r = ((TIME_LIMIT_L + index) - TIME_LIMIT_R) * SIDE_ROTATION + 2 * MIDDLE_ROTATION;
				
				position.s = _itemScaleRatio * (index - TIME_LIMIT_R) / TIME_LIMIT_L + (_itemCount - 1 - index) / TIME_LIMIT_L;
			}
			else
			{
				// Index 5 gives 4*0.102 + 0.219, about 0.628 rad or 36 degrees, which the
				// container's -36 degrees cancels.
				position.r = TIME_LIMIT_L * SIDE_ROTATION + (index - TIME_LIMIT_L) * MIDDLE_ROTATION;
			}
			
			position.r = _curvature < 0 ? - position.r : position.r;
			
			// Polar to screen coordinates around the container origin; angle 0 points straight up
			// because screen Y grows downward.
			position.x = BASE_RADIUS * Math.Sin(position.r);
			
			position.y = -BASE_RADIUS * Math.Cos(position.r);

			
			if (_curvature == 0)//绘制直线
			{
				// The straight line uses half distances. With defaults, index 4 sits at -75, index
				// 5 at 0 and index 6 at 75, and each side step adds 35.
				position.y = 0;
				if (index <= TIME_LIMIT_L)
				{
					position.x = -_middleItemDistance * 0.5 -(TIME_LIMIT_L - index) * _itemDistance * 0.5;
				}else if (index >= TIME_LIMIT_R)
				{
					position.x = _middleItemDistance * 0.5 + (index - TIME_LIMIT_R )*_itemDistance * 0.5;
				}else{
					position.x = (index - _oddItemCount) * _middleItemDistance * 0.5;
				}
				
			}
			
			if ( index < _oddItemCount && index > TIME_LIMIT_L)
			{
				// Scale grows from 1 to _middleItemScale approaching the centre and shrinks back
				// toward TIME_LIMIT_R. Index 4.5 gives 1.25 and index 5 gives 1.5.
				position.s = (index - TIME_LIMIT_L) * (_middleItemScale - 1) + 1;
			}
			else if ( index > _oddItemCount && index < TIME_LIMIT_R)
			{
				position.s = (TIME_LIMIT_R - index) * (_middleItemScale - 1) + 1;
			}
			else if (index == _oddItemCount)
			{
				position.s = _middleItemScale;
			}
			
			// The Y turn is ±max_roationy outside the middle band and linear within it. Index 4.5
			// gives -30 and index 5 gives 0.
			if(index>_oddItemCount){
				position.ry = max_roationy;
			}else{
				position.ry = -max_roationy;
			}
			
			if ( index > _oddItemCount && index < TIME_LIMIT_R){
				position.ry = (index - _oddItemCount)*max_roationy;
			}else if( index < _oddItemCount && index > TIME_LIMIT_L){
				position.ry = (index - _oddItemCount)*max_roationy;
			} else if (index == _oddItemCount){
				position.ry = 0;
			}
			
			// Alpha rises from _itemAlpha at index 0 by 1 per half of _oddItemCount; index 1 gives
			// 0.4 + 0.51 = 0.91. It falls the same way toward index _itemCount - 1, and indices in
			// between keep 1.
			if ( index < _oddItemCount * 0.5)
			{				
				position.a = index / (_oddItemCount * 0.5) + _itemAlpha;				
			}
			else if (index > _itemCount - 1 - _oddItemCount * 0.5)
			{
				position.a = (_itemCount - 1 - index) / (_oddItemCount * 0.5) + _itemAlpha;
			}
			
			if (_curvature < 0)
			{
				// The extra 180 degrees matches the half turn the container gets in size() for
				// negative curvature.
				position.r = position.r / Math.PI * 180 +180;
			}
			else
			{
				position.r = position.r / Math.PI * 180;
			}
			
			return position;
		}
		
		
		/// <summary>
		/// Tweens CurrentPosition to index with an exponential ease-out. Each tween step goes
		/// through OnCurrentPositionChanged into _currentPosition, which render() reads on the next
		/// frame. With infinite scroll off, the target is raised to at least _itemIndexLimitL.
		/// </summary>
		protected void moveToItem(double index)
		{
			if (!_infiniteScrollEnabled)
			{
				if (index < _itemIndexLimitL)
				{
					index = _itemIndexLimitL;
				}
				
				if (index >= _itemIndexLimitR)
				{
				}
			}
			if (_itemIndexLimitR - 1 > _currentPosition)
			{
				_direction = 0;
			}
			else
			{
				_direction = 2;
			}
			
			// 0.3 s per position by default, capped at _transitionTime: three positions take 0.9
			// s, and eight take 1.5 s rather than 2.4 s.
			var deltaTime = _transitionTime / _oddItemCount;
			var time = deltaTime * Math.Abs(index - _currentPosition);
			if (time > _transitionTime)
			{
				time = _transitionTime;
			}
			tween = Pacem.Silverlight.Tweening.Tweener<double>.CreateTween(this, CurrentPositionProperty, Pacem.Silverlight.Tweening.Easing.Expo.EaseOut, _currentPosition, index, TimeSpan.FromSeconds(time));
		}
		
		public static readonly DependencyProperty CurvatureProperty = 
            DependencyProperty.Register("Curvature", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(20d, OnCurvatureChanged));

        public double Curvature
        {
            get { return (double)GetValue(CurvatureProperty); }
            set { SetValue(CurvatureProperty, value); }
        }

        private static void OnCurvatureChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnCurvatureChanged(e);
        }

        /// <summary>
        /// Geometry changes call size(); before buildScreen only the field is kept.
        /// </summary>
        protected virtual void OnCurvatureChanged(DependencyPropertyChangedEventArgs e)
        {
        			_curvature = (double)e.NewValue;
			size();
		}
		
		public static readonly DependencyProperty CurrentPositionProperty = 
            DependencyProperty.Register("CurrentPosition", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(0d, OnCurrentPositionChanged));

        public double CurrentPosition
        {
            get { return (double)GetValue(CurrentPositionProperty); }
            set { SetValue(CurrentPositionProperty, value); }
        }

        private static void OnCurrentPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnCurrentPositionChanged(e);
        }

        protected virtual void OnCurrentPositionChanged(DependencyPropertyChangedEventArgs e)
        {
        			_currentPosition = (double)e.NewValue;
		}

		
		public static readonly DependencyProperty ItemDistanceProperty = 
            DependencyProperty.Register("ItemDistance", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(70d, OnItemDistanceChanged));

        public double ItemDistance
        {
            get { return (double)GetValue(ItemDistanceProperty); }
            set { SetValue(ItemDistanceProperty, value); }
        }

        private static void OnItemDistanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnItemDistanceChanged(e);
        }

        protected virtual void OnItemDistanceChanged(DependencyPropertyChangedEventArgs e)
        {
        			_itemDistance = (double)e.NewValue;
			size();
		}
		
		public static readonly DependencyProperty MiddleItemDistanceProperty = 
            DependencyProperty.Register("MiddleItemDistance", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(150d, OnMiddleItemDistanceChanged));

        public double MiddleItemDistance
        {
            get { return (double)GetValue(MiddleItemDistanceProperty); }
            set { SetValue(MiddleItemDistanceProperty, value); }
        }

        private static void OnMiddleItemDistanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnMiddleItemDistanceChanged(e);
        }

        protected virtual void OnMiddleItemDistanceChanged(DependencyPropertyChangedEventArgs e)
        {
        			_middleItemDistance = (double)e.NewValue;
			size();
		}
		
		public static readonly DependencyProperty MiddleItemScaleProperty = 
            DependencyProperty.Register("MiddleItemScale", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(1.5, OnMiddleItemScaleChanged));

        public double MiddleItemScale
        {
            get { return (double)GetValue(MiddleItemScaleProperty); }
            set { SetValue(MiddleItemScaleProperty, value); }
        }

        private static void OnMiddleItemScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnMiddleItemScaleChanged(e);
        }

        /// <summary>
        /// Scale, alpha and Y-turn settings are read by getPosition every frame, so they take
        /// effect without calling size().
        /// </summary>
        protected virtual void OnMiddleItemScaleChanged(DependencyPropertyChangedEventArgs e)
        {
        			_middleItemScale = (double)e.NewValue;
		}
		
		public static readonly DependencyProperty ItemScaleRatioProperty = 
            DependencyProperty.Register("ItemScaleRatio", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(0.5, OnItemScaleRatioChanged));

        public double ItemScaleRatio
        {
            get { return (double)GetValue(ItemScaleRatioProperty); }
            set { SetValue(ItemScaleRatioProperty, value); }
        }

        private static void OnItemScaleRatioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnItemScaleRatioChanged(e);
        }

        protected virtual void OnItemScaleRatioChanged(DependencyPropertyChangedEventArgs e)
        {
        			_itemScaleRatio = (double)e.NewValue;
		}
		
		public static readonly DependencyProperty ItemAlphaProperty = 
            DependencyProperty.Register("ItemAlpha", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(0.51, OnItemAlphaChanged));

        public double ItemAlpha
        {
            get { return (double)GetValue(ItemAlphaProperty); }
            set { SetValue(ItemAlphaProperty, value); }
        }

        private static void OnItemAlphaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnItemAlphaChanged(e);
        }

        protected virtual void OnItemAlphaChanged(DependencyPropertyChangedEventArgs e)
        {
        			_itemAlpha = (double)e.NewValue;
		}
		
		public static readonly DependencyProperty ItemWidthProperty = 
            DependencyProperty.Register("ItemWidth", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(75d, OnItemWidthChanged));

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        private static void OnItemWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnItemWidthChanged(e);
        }

        protected virtual void OnItemWidthChanged(DependencyPropertyChangedEventArgs e)
        {
        			_itemWidth = (double)e.NewValue;
			size();
		}
		
		public static readonly DependencyProperty CaptionEnabledProperty = 
            DependencyProperty.Register("CaptionEnabled", typeof(bool), typeof(CurveMenuPanel), new PropertyMetadata(true, OnCaptionEnabledChanged));

        public bool CaptionEnabled
        {
            get { return (bool)GetValue(CaptionEnabledProperty); }
            set { SetValue(CaptionEnabledProperty, value); }
        }

        private static void OnCaptionEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnCaptionEnabledChanged(e);
        }

        /// <summary>
        /// size() reads CaptionEnabled and CaptionDistance straight from their properties, so
        /// re-running it is enough.
        /// </summary>
        protected virtual void OnCaptionEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
			size();
		}
		
		public static readonly DependencyProperty CaptionDistanceProperty = 
            DependencyProperty.Register("CaptionDistance", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(0d, OnCaptionDistanceChanged));

        public double CaptionDistance
        {
            get { return (double)GetValue(CaptionDistanceProperty); }
            set { SetValue(CaptionDistanceProperty, value); }
        }

        private static void OnCaptionDistanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnCaptionDistanceChanged(e);
        }

        protected virtual void OnCaptionDistanceChanged(DependencyPropertyChangedEventArgs e)
        {
			size();
		}
		
		public static readonly DependencyProperty InfiniteScrollEnabledProperty = 
            DependencyProperty.Register("InfiniteScrollEnabled", typeof(bool), typeof(CurveMenuPanel), new PropertyMetadata(true, OnInfiniteScrollEnabledChanged));

        public bool InfiniteScrollEnabled
        {
            get { return (bool)GetValue(InfiniteScrollEnabledProperty); }
            set { SetValue(InfiniteScrollEnabledProperty, value); }
        }

        private static void OnInfiniteScrollEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnInfiniteScrollEnabledChanged(e);
        }

        protected virtual void OnInfiniteScrollEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
			_infiniteScrollEnabled = (bool)e.NewValue;
			size();
		}
		
		/// <summary>
		/// render() sets this to the centre slot's data every frame. A change is raised only when a
		/// different object is set.
		/// </summary>
		public static readonly DependencyProperty CurrItemDataProperty = 
            DependencyProperty.Register("CurrItemData", typeof(ItemData), typeof(CurveMenuPanel), new PropertyMetadata(null, OnCurrItemDataChanged));

        public ItemData CurrItemData
        {
            get { return (ItemData)GetValue(CurrItemDataProperty); }
            set { SetValue(CurrItemDataProperty, value); }
        }

        private static void OnCurrItemDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnCurrItemDataChanged(e);
        }

        protected virtual void OnCurrItemDataChanged(DependencyPropertyChangedEventArgs e)
        {
		}
		
		
		public static readonly DependencyProperty RoationYProperty = 
            DependencyProperty.Register("RoationY", typeof(double), typeof(CurveMenuPanel), new PropertyMetadata(60d, OnRoationYChanged));

        public double RoationY
        {
            get { return (double)GetValue(RoationYProperty); }
            set { SetValue(RoationYProperty, value); }
        }

        private static void OnRoationYChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CurveMenuPanel).OnRoationYChanged(e);
        }

        protected virtual void OnRoationYChanged(DependencyPropertyChangedEventArgs e)
        {
        			max_roationy = (double)e.NewValue;
		}
		
		
		// tween
		Pacem.Silverlight.Tweening.Tween<double> tween = null;
	}
}
