/*
 * Draws a scrolling heart-rate trace. A 15 ms timer takes one sample per tick from a queue of
 * synthetic beat waveforms and writes it into a fixed ring of PointCount values. It then redraws
 * the whole ring as one polyline in the template's path. GetNextInterval builds one beat's samples
 * from HeartRate, so faster rates produce shorter beats and more of them per second. The template
 * must be applied before the timer starts, because each tick needs the path, the heart image and
 * its animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using PelbeNo.Windows.Utility;
using Image = System.Windows.Controls.Image;

namespace PelbeNo.Windows.Controls
{
	public class HeartRateMonitor : StyledControl<HeartRateMonitor>
	{
		public static readonly DependencyProperty HeartRateProperty = Factory.CreateProperty(c => c.HeartRate);
		
		public short HeartRate
		{
			get => (short)GetValue( HeartRateProperty );
			set => SetValue( HeartRateProperty, value );
		}
		
		/// <summary>
		/// The factory gets 75 and a callback to UpdatePointCount, so any change of PointCount
		/// rebuilds the ring at the new size.
		/// </summary>
		public static readonly DependencyProperty PointCountProperty = Factory.CreateProperty(c => c.PointCount, 75, c => c.UpdatePointCount());
		
		public int PointCount
		{
			get => (int)GetValue( PointCountProperty );
			set => SetValue( PointCountProperty, value );
		}
		
		/// <summary>
		/// Value of the peak sample in each beat, which TimerElapsed looks for in the queue to time
		/// the heart animation. Smaller Y draws higher in WPF, so this is the tallest point.
		/// </summary>
		private const int MaximumHeartSpike = -20;
		/// <summary>
		/// Queue position checked for the peak. After the current sample is dequeued, index 1 is
		/// the sample two ticks ahead.
		/// </summary>
		private const int MaximumHeartSpikeBufferDataPosition = 1;
		
		/// <summary>
		/// Queue of samples not yet drawn, refilled a whole beat at a time and consumed from its
		/// front one sample per tick.
		/// </summary>
		private readonly List<short> _pointSetBuffer = new List<short>();
		
		/// <summary>
		/// Ring of drawn Y values, one per X step. _currentIndex is the slot the next sample
		/// overwrites, so the newest data sits just left of it and the oldest just right.
		/// </summary>
		private List<short> _points;
		private int _currentIndex;
		private Path _heartRatePath;
		private Image _heartImage;
		private Storyboard _heartAnimation;
		private System.Timers.Timer _timer;
		
		public HeartRateMonitor()
		{
			// Starts as a flat line so the ring has PointCount points before any beat is queued.
			_points = GetDeadLine( PointCount );
			Unloaded += HeartRateMonitorUnloaded;
		}
		
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_heartRatePath = GetTemplateChild<Path>( "heartBeatPath" );
			_heartImage = GetTemplateChild<Image>( "image" );
			_heartAnimation = (Storyboard)_heartImage.FindResource( "HeartAnimation" );
			_pointSetBuffer.AddRange( GetNextInterval() );
			// One sample per 15 ms tick, each advancing the sweep by one X step of 2 units.
			_timer = new System.Timers.Timer( 15 );
			_timer.Elapsed += TimerElapsed;
			_timer.Start();
			// Draws the first frame at once instead of waiting for the first tick.
			TimerElapsed( null, null );
		}
		
		private void UpdatePointCount()
		{
			_points = GetDeadLine( PointCount );
			// Resetting the index and queue keeps writes inside the new ring, since an old index
			// could exceed a smaller PointCount.
			_currentIndex = 0;
			_pointSetBuffer.Clear();
		}
		
		private void TimerElapsed( object sender, System.Timers.ElapsedEventArgs e )
		{
			// Elapsed of System.Timers.Timer fires on a pool thread, and WPF objects such as the
			// path must be touched on the thread that owns them.
			UiThread.Invoke
			(
				() =>
				{
					if ( HeartRate == 0 )
						_pointSetBuffer.Clear();
					// Tops the queue up by one beat whenever it holds PointCount or fewer samples.
					if ( _pointSetBuffer.Count <= PointCount )
						_pointSetBuffer.AddRange( GetNextInterval() );
					// Overwrites the slot under the sweep and advances it; with PointCount 75,
					// slot 74 is followed by slot 0.
					_points[_currentIndex++] = _pointSetBuffer.First();
					_pointSetBuffer.RemoveAt( 0 );
					if ( _currentIndex >= PointCount )
						_currentIndex = 0;
					var geometry = new StreamGeometry();
					using ( var geometryContext = geometry.Open() )
					{
						geometryContext.BeginFigure
						(
							new Point( 0, _points[0] ),
							false,
							false
						);
						// Each ring slot becomes a point two units right of the previous one; the
						// last slot is not drawn.
						for ( var index = 0; index < PointCount - 1; index++ )
						{
							// Starts the heart animation at the sweep position when the peak is
							// two samples away, so it fires once per beat.
							if ( index == _currentIndex && _pointSetBuffer[MaximumHeartSpikeBufferDataPosition] == MaximumHeartSpike )
								_heartAnimation.Begin( _heartImage );
							// Segments at the current index and the two before it are unstroked,
							// leaving a gap at the write position that separates new samples from
							// old ones.
							geometryContext.LineTo
							(
								new Point( index * 2, _points[index] ),
								index != _currentIndex && index != _currentIndex - 1 && index != _currentIndex - 2,
								true
							);
						}
						// Freezing makes the geometry immutable for rendering; each tick replaces
						// it with a new one.
						geometry.Freeze();
						_heartRatePath.Data = geometry;
					}
				}
			);
		}
		
		/// <summary>
		/// Builds one beat. For HeartRate 75 every optional sample is included, giving 22 waveform
		/// samples plus 25 flat ones, 47 in all, or about 705 ms at 15 ms per tick.
		/// </summary>
		private IEnumerable<short> GetNextInterval()
		{
			// Three flat samples when the rate is zero, so a stopped heart just extends the
			// baseline.
			if ( HeartRate == 0 )
				return GetDeadLine( 3 );
			
			var results = new List<short>();
			
			results.Add( -4 );
			// Higher rates drop optional samples to fit more beats. At 240 or above all ten
			// optional samples are gone, leaving 12.
			if ( HeartRate < 220 )
				results.Add( -6 );
			if ( HeartRate < 230 )
				results.Add( -6 );
			results.Add( -4 );
			results.Add( 0 );
			if ( HeartRate < 180 )
				results.Add( 0 );
			if ( HeartRate < 190 )
				results.Add( 0 );
			results.Add( 15 );
			results.Add( MaximumHeartSpike );
			results.Add( 10 );
			results.Add( 0 );
			if ( HeartRate < 150 )
				results.Add( 0 );
			if ( HeartRate < 160 )
				results.Add( 0 );
			if ( HeartRate < 170 )
				results.Add( 0 );
			results.Add( 0 );
			results.Add( -2 );
			if ( HeartRate < 200 )
				results.Add( -4 );
			if ( HeartRate < 240 )
				results.Add( -6 );
			results.Add( -8 );
			results.Add( -8 );
			if ( HeartRate < 210 )
				results.Add( -5 );
			results.Add( -2 );
			
			// Flat gap after the waveform, shrinking as the rate rises: 3 samples from 141 to 250,
			// and 2 above that.
			byte baseDistance;
			
			if ( HeartRate <= 40 )
				baseDistance = 65;
			else if ( HeartRate <= 50 )
				baseDistance = 51;
			else if ( HeartRate <= 60 )
				baseDistance = 39;
			else if ( HeartRate <= 70 )
				baseDistance = 32;
			else if ( HeartRate <= 80 )
				baseDistance = 25;
			else if ( HeartRate <= 90 )
				baseDistance = 19;
			else if ( HeartRate <= 100 )
				baseDistance = 15;
			else if ( HeartRate <= 110 )
				baseDistance = 13;
			else if ( HeartRate <= 120 )
				baseDistance = 9;
			else if ( HeartRate <= 130 )
				baseDistance = 7;
			else if ( HeartRate <= 140 )
				baseDistance = 4;
			else if ( HeartRate <= 250 )
				baseDistance = 3;
			else
				baseDistance = 2;
			
			for ( short i = 0; i < baseDistance; i++ )
				results.Add( 0 );
			
			return results;
		}
		
		/// <summary>
		/// List of bufferLength zero samples, the baseline level.
		/// </summary>
		private static List<short> GetDeadLine( int bufferLength )
		{
			var results = new List<short>( bufferLength );
			for ( var i = 0; i < bufferLength; i++ )
				results.Add( 0 );
			return results;
		}
		
		private void HeartRateMonitorUnloaded( object sender, RoutedEventArgs e )
		{
			// Stopping and detaching keeps the timer from ticking into the control after it is
			// unloaded.
			_timer.Stop();
			_timer.Elapsed -= TimerElapsed;
		}
	}
}
