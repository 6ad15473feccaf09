/*
 * Takes eight edge and corner handles from its template and turns a left-button press on any of
 * them into a window-resize request sent to an IApplicationService. Each handle's field identifies
 * which direction a press means. The fields set in OnApplyTemplate must therefore still refer to
 * the live template parts when a press arrives. The service comes from Container unless one is
 * passed in, and UpdateApplicationService can swap it later.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Services;

namespace PelbeNo.Windows.Controls
{
	/// <summary>
	/// Declares the eight named parts the template must supply; OnApplyTemplate requires all of
	/// them through GetTemplateChild.
	/// </summary>
	[ TemplatePart( Name = "WestHandle", Type = typeof( UIElement ) ) ]
	[ TemplatePart( Name = "NorthWestHandle", Type = typeof( UIElement ) ) ]
	[ TemplatePart( Name = "NorthHandle", Type = typeof( UIElement ) ) ]
	[ TemplatePart( Name = "NorthEastHandle", Type = typeof( UIElement ) ) ]
	[ TemplatePart( Name = "EastHandle", Type = typeof( UIElement ) ) ]
	[ TemplatePart( Name = "SouthEastHandle", Type = typeof( UIElement ) ) ]
	[ TemplatePart( Name = "SouthHandle", Type = typeof( UIElement ) ) ]
	[ TemplatePart( Name = "SouthWestHandle", Type = typeof( UIElement ) ) ]

	public class ResizeHandles : StyledControl<ResizeHandles>
	{
		public static readonly DependencyProperty HandleBackgroundProperty = Factory.CreateProperty( c => c.HandleBackground, Brushes.Transparent );
		
		public Brush HandleBackground
		{
			get => (Brush)GetValue( HandleBackgroundProperty );
			set => SetValue( HandleBackgroundProperty, value );
		}
		
		/// <summary>
		/// Defaults to 4, with HandleBackground defaulting to Transparent; neither is read by this
		/// class's code.
		/// </summary>
		public static readonly DependencyProperty HandleSizeProperty = Factory.CreateProperty( c => c.HandleSize, 4 );
		
		public int HandleSize
		{
			get => (int)GetValue( HandleSizeProperty );
			set => SetValue( HandleSizeProperty, value );
		}
		
		/// <summary>
		/// Not readonly because UpdateApplicationService can replace it after construction.
		/// </summary>
		private IApplicationService _applicationService;
		
		private UIElement _eastHandle;
		private UIElement _northEastHandle;
		private UIElement _northHandle;
		private UIElement _northWestHandle;
		private UIElement _southEastHandle;
		private UIElement _southHandle;
		private UIElement _southWestHandle;
		private UIElement _westHandle;
		
		/// <summary>
		/// The parameterless constructor, as XAML instantiation needs, resolves the service from
		/// Container.
		/// </summary>
		public ResizeHandles()
			:
			this( Container.GetObject<IApplicationService>() ) { }
		
		public ResizeHandles( IApplicationService applicationService )
		{
			_applicationService = applicationService;
		}
		
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			
			// Every handle gets the same handler, which tells them apart by comparing the sender
			// with these fields.
			_westHandle = GetTemplateChild<UIElement>( "WestHandle" );
			_westHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
			
			_northWestHandle = GetTemplateChild<UIElement>( "NorthWestHandle" );
			_northWestHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
			
			_northHandle = GetTemplateChild<UIElement>( "NorthHandle" );
			_northHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
			
			_northEastHandle = GetTemplateChild<UIElement>( "NorthEastHandle" );
			_northEastHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
			
			_eastHandle = GetTemplateChild<UIElement>( "EastHandle" );
			_eastHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
			
			_southEastHandle = GetTemplateChild<UIElement>( "SouthEastHandle" );
			_southEastHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
			
			_southHandle = GetTemplateChild<UIElement>( "SouthHandle" );
			_southHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
			
			_southWestHandle = GetTemplateChild<UIElement>( "SouthWestHandle" );
			_southWestHandle.PreviewMouseLeftButtonDown += HandlePreviewMouseLeftButtonDown;
		}
		
		private void HandlePreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
		{
			// Maps the pressed handle to a direction, turning compass names into screen sides, for
			// example NorthEast into TopRight.
			ResizeDirection? resizeDirection = null;
			
			if ( sender == _westHandle )
				resizeDirection = ResizeDirection.Left;
			else if ( sender == _northWestHandle )
				resizeDirection = ResizeDirection.TopLeft;
			else if ( sender == _northHandle )
				resizeDirection = ResizeDirection.Top;
			else if ( sender == _northEastHandle )
				resizeDirection = ResizeDirection.TopRight;
			else if ( sender == _eastHandle )
				resizeDirection = ResizeDirection.Right;
			else if ( sender == _southEastHandle )
				resizeDirection = ResizeDirection.BottomRight;
			else if ( sender == _southHandle )
				resizeDirection = ResizeDirection.Bottom;
			else if ( sender == _southWestHandle )
				resizeDirection = ResizeDirection.BottomLeft;
			
			// Null when the sender matches no current field, for instance a handle from an earlier
			// template whose field has since been replaced. The press is then left unhandled.
			if ( resizeDirection == null )
				return;
			// Marking the preview event handled stops it tunneling further, and ordinary
			// MouseLeftButtonDown handlers do not also see the press.
			e.Handled = true;
			
			_applicationService.ResizeWindow( resizeDirection.Value );
		}
		
		/// <summary>
		/// Replaces the service used by later presses. Handles already wired need no change, since
		/// the handler reads the field on each press.
		/// </summary>
		public void UpdateApplicationService( IApplicationService applicationService )
		{
			_applicationService = applicationService;
		}
	}
}
