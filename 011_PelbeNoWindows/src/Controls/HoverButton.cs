/*
 * A Button that swaps its Foreground for HoverForeground while the pointer is over it and restores
 * the earlier brush on leave. It also exposes further hover-related properties for styling.
 * OnPropertyChanged records every Foreground set from outside into SavedForeground. The enter and
 * leave handlers raise ChangingForeground around their own sets so those sets are not recorded.
 * When HoverForeground is null, entering and leaving change nothing, including IsHovering.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Point = System.Windows.Point;

namespace PelbeNo.Windows.Controls
{
	public class HoverButton : System.Windows.Controls.Button
	{
		/// <summary>
		/// Protected so subclasses can create their own properties through the same factory.
		/// </summary>
		protected static readonly DependencyPropertyFactory<HoverButton> Factory = new DependencyPropertyFactory<HoverButton>();
		
		/// <summary>
		/// The change callback passes only the new brush on to HoverForegroundChanged.
		/// </summary>
		public static readonly DependencyProperty HoverForegroundProperty = Factory.CreateProperty
		(
			c => c.HoverForeground,
			default( Brush ),
			( button, oldBrush, newBrush ) => HoverForegroundChanged( button, newBrush )
		);
		/// <summary>
		/// Last Foreground set from outside the hover handlers; OnMouseLeave restores it.
		/// </summary>
		protected Brush SavedForeground;
		
		/// <summary>
		/// True only during the enter and leave handlers' own Foreground sets, so OnPropertyChanged
		/// does not overwrite SavedForeground with the hover brush.
		/// </summary>
		protected bool ChangingForeground;
		
		public Brush HoverForeground
		{
			get => (Brush)GetValue( HoverForegroundProperty );
			set => SetValue( HoverForegroundProperty, value );
		}
		
		/// <summary>
		/// HoverBackground and the splash, border, popout, opacity and origin properties below have
		/// no logic in this class beyond storage and their defaults.
		/// </summary>
		public static readonly DependencyProperty HoverBackgroundProperty = Factory.CreateProperty( c => c.HoverBackground );
		
		public Brush HoverBackground
		{
			get => (Brush)GetValue( HoverBackgroundProperty );
			set => SetValue( HoverBackgroundProperty, value );
		}
		
		/// <summary>
		/// Defaults to true, while the splash radius defaults to 0.0, the hover border to
		/// Transparent and RemoveDisabledOpacity to false.
		/// </summary>
		public static readonly DependencyProperty HoverSplashEnabledProperty = Factory.CreateProperty( c => c.HoverSplashEnabled, true );
		
		public bool HoverSplashEnabled
		{
			get => (bool)GetValue( HoverSplashEnabledProperty );
			set => SetValue( HoverSplashEnabledProperty, value );
		}
		
		public static readonly DependencyProperty HoverSplashRadiusProperty = Factory.CreateProperty( c => c.HoverSplashRadius, 0.0 );
		
		public double HoverSplashRadius
		{
			get => (double)GetValue( HoverSplashRadiusProperty );
			set => SetValue( HoverSplashRadiusProperty, value );
		}
		
		public static readonly DependencyProperty HoverSplashColorProperty = Factory.CreateProperty( c => c.HoverSplashColor );
		
		public Color HoverSplashColor
		{
			get => (Color)GetValue( HoverSplashColorProperty );
			set => SetValue( HoverSplashColorProperty, value );
		}
		
		public static readonly DependencyProperty CornerRadiusProperty = Factory.CreateProperty( c => c.CornerRadius );
		
		public CornerRadius CornerRadius
		{
			get => (CornerRadius)GetValue( CornerRadiusProperty );
			set => SetValue( CornerRadiusProperty, value );
		}
		
		public static readonly DependencyProperty HoverBorderBrushProperty = Factory.CreateProperty( c => c.HoverBorderBrush, Brushes.Transparent );
		
		public Brush HoverBorderBrush
		{
			get => (Brush)GetValue( HoverBorderBrushProperty );
			set => SetValue( HoverBorderBrushProperty, value );
		}
		
		public static readonly DependencyProperty HoverBorderThicknessProperty = Factory.CreateProperty( c => c.HoverBorderThickness );
		
		public Thickness HoverBorderThickness
		{
			get => (Thickness)GetValue( HoverBorderThicknessProperty );
			set => SetValue( HoverBorderThicknessProperty, value );
		}
		
		public static readonly DependencyProperty EnableHoverPopoutProperty = Factory.CreateProperty( c => c.EnableHoverPopout );
		
		public bool EnableHoverPopout
		{
			get => (bool)GetValue( EnableHoverPopoutProperty );
			set => SetValue( EnableHoverPopoutProperty, value );
		}
		
		/// <summary>
		/// Set true on enter and false on leave, but only when HoverForeground is non-null.
		/// </summary>
		public static readonly DependencyProperty IsHoveringProperty = Factory.CreateProperty( c => c.IsHovering );
		
		public bool IsHovering
		{
			get => (bool)GetValue( IsHoveringProperty );
			set => SetValue( IsHoveringProperty, value );
		}
		
		public static readonly DependencyProperty RemoveDisabledOpacityProperty = Factory.CreateProperty( c => c.RemoveDisabledOpacity, false );
		
		public bool RemoveDisabledOpacity
		{
			get => (bool)GetValue( RemoveDisabledOpacityProperty );
			set => SetValue( RemoveDisabledOpacityProperty, value );
		}
		
		public static readonly DependencyProperty PopOutOriginProperty = Factory.CreateProperty( c => c.PopOutOrigin );
		
		public Point PopOutOrigin
		{
			get => (Point)GetValue( PopOutOriginProperty );
			set => SetValue( PopOutOriginProperty, value );
		}
		
		static HoverButton()
		{
			// Overriding the default style key makes WPF look up the theme style for HoverButton
			// instead of the one for Button.
			DefaultStyleKeyProperty.OverrideMetadata( typeof( HoverButton ), new FrameworkPropertyMetadata( typeof( HoverButton ) ) );
		}
		
		/// <summary>
		/// Typed template lookup. It throws ArgumentException naming the part and type when the
		/// child is missing or of another type, unless allowNull is set, in which case it returns
		/// null.
		/// </summary>
		protected T GetTemplateChild <T>( string name, bool allowNull = false )
			where T : DependencyObject
		{
			var result = GetTemplateChild( name ) as T;
			if ( result == null && !allowNull )
				throw new ArgumentException( $"Template must have a child with a name of {name} and a type of {typeof( T ).Name}", nameof( name ) );
			return result;
		}
		
		/// <summary>
		/// Applies a new hover brush right away only while the pointer is over the button;
		/// otherwise it is used at the next enter.
		/// </summary>
		private static void HoverForegroundChanged( HoverButton button, Brush newBrush )
		{
			if ( !button.IsMouseOver )
				return;
			button.Foreground = newBrush;
		}
		
		protected override void OnMouseEnter( System.Windows.Input.MouseEventArgs e )
		{
			base.OnMouseEnter( e );
			if ( HoverForeground == null )
				return;
			// The flag must be set before assigning Foreground, because OnPropertyChanged runs
			// during the assignment itself.
			ChangingForeground = true;
			Foreground = HoverForeground;
			IsHovering = true;
			ChangingForeground = false;
		}
		
		protected override void OnMouseLeave( System.Windows.Input.MouseEventArgs e )
		{
			base.OnMouseLeave( e );
			if ( HoverForeground == null )
				return;
			ChangingForeground = true;
			// Restores the brush recorded by OnPropertyChanged; if no outside Foreground change
			// was ever recorded, this assigns null.
			Foreground = SavedForeground;
			IsHovering = false;
			ChangingForeground = false;
		}
		
		protected override void OnPropertyChanged( DependencyPropertyChangedEventArgs e )
		{
			base.OnPropertyChanged( e );
			// Properties are matched by name. Foreground changes made while ChangingForeground is
			// set are skipped so the saved brush survives hovering.
			if ( e.Property.Name == "Foreground" )
			{
				if ( ChangingForeground )
					return;
				SavedForeground = Foreground;
			}
		}
	}
}
