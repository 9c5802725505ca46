// Stand-in for the Pacem.Silverlight.Tweening library, which NuGet does not serve. It holds only
// what CurveMenuPanel.moveToItem calls: Tween<T>, Tweener<T>.CreateTween and Easing.Expo.EaseOut.
// A tween runs on CompositionTarget.Rendering and sets a dependency property each frame.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace Pacem.Silverlight.Tweening
{
	public static class Easing
	{
		public static class Expo
		{
			/// <summary>
			/// Maps the elapsed fraction of a tween (0 to 1) to the fraction of the way covered:
			/// fast at first, slowing to a stop.
			/// </summary>
			public static double EaseOut(double progress)
			{
				return progress >= 1 ? 1 : 1 - Math.Pow(2, -10 * progress);
			}
		}
	}

	public static class Tweener<T>
	{
		/// <summary>
		/// Starts at once. A tween still running on the same target and property is stopped.
		/// </summary>
		public static Tween<T> CreateTween(DependencyObject target, DependencyProperty property, Func<double, double> easing, T from, T to, TimeSpan duration)
		{
			return new Tween<T>(target, property, easing, from, to, duration);
		}
	}

	public class Tween<T>
	{
		private static readonly Dictionary<Tuple<DependencyObject, DependencyProperty>, Tween<T>> running = new Dictionary<Tuple<DependencyObject, DependencyProperty>, Tween<T>>();

		private readonly Tuple<DependencyObject, DependencyProperty> key;
		private readonly Func<double, double> easing;
		private readonly double from;
		private readonly double to;
		private readonly TimeSpan duration;
		private readonly Stopwatch clock = Stopwatch.StartNew();

		internal Tween(DependencyObject target, DependencyProperty property, Func<double, double> easing, T from, T to, TimeSpan duration)
		{
			key = Tuple.Create(target, property);
			this.easing = easing;
			this.from = Convert.ToDouble(from);
			this.to = Convert.ToDouble(to);
			this.duration = duration;

			Tween<T> previous;
			if (running.TryGetValue(key, out previous))
			{
				previous.stop();
			}
			if (duration <= TimeSpan.Zero)
			{
				set(this.to);
				return;
			}
			running[key] = this;
			CompositionTarget.Rendering += onRendering;
		}

		private void onRendering(object sender, EventArgs e)
		{
			double progress = clock.Elapsed.TotalMilliseconds / duration.TotalMilliseconds;
			if (progress >= 1)
			{
				stop();
				set(to);
				return;
			}
			set(from + (to - from) * easing(progress));
		}

		private void set(double value)
		{
			key.Item1.SetValue(key.Item2, Convert.ChangeType(value, typeof(T)));
		}

		private void stop()
		{
			CompositionTarget.Rendering -= onRendering;
			running.Remove(key);
		}
	}
}
