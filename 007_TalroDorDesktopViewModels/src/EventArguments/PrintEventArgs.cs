/*
 * Carries the page geometry and report content for a print request. Page size comes either from an
 * explicit width and height, or from the PaperSizes table, where landscape swaps the two sides.
 * Report content comes from a PrintViewModel when one is given. Otherwise the match, player
 * summaries and report type passed to the third constructor are used, and a supplied print queue
 * turns on AutoPrint.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using System.Collections.Generic;
using System.Printing;
using System;
using PelbeNo.Common.Enums;
using System.Windows;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class PrintEventArgs : EventArgs
	{
		/// <summary>
		/// Sizes are in units of 1/96 inch: 816 by 1056 is 8.5 by 11 inches, US Letter.
		/// </summary>
		private const double DefaultHeight = 1056.0;
		private const double DefaultHeightThreshold = 130d;
		private const double DefaultOverlap = 30d;
		private const double DefaultWidth = 816.0;
		private const double Resolution = 96.0;
		public bool IsPreview = false;
		private PaperOrientation Orientation;
		private readonly MatchEventSummary _match;
		private readonly LeaderboardPlayerSummary[] _playerSummaries;
		private readonly PrintReportType _reportType;

		/// <summary>
		/// Portrait page rectangles in 1/96-inch units. Only these three sizes are present, so any
		/// other PaperSize throws KeyNotFoundException in the constructors that look up this table.
		/// </summary>
		private static IDictionary<PaperSize, Rect> PaperSizes = new Dictionary<PaperSize, Rect>()
		{
			{ PaperSize.Letter, new Rect(0, 0, DefaultWidth, DefaultHeight)},
			{ PaperSize.A4, new Rect(0,0, 793.92d, 1122.24d)},
			{ PaperSize.A5, new Rect(0, 0, 559.68d, 793.92D)}
		};
				
		public PrintEventArgs(PrintViewModel printViewModel, double width = DefaultWidth, double height = DefaultHeight, double overlap = DefaultOverlap, double heightThreshold = DefaultHeightThreshold)
		{
			PrintViewModel = printViewModel;
			Width = width;
			Height = height;
			Overlap = overlap;
			HeightThreshold = heightThreshold;
		}

		public PrintEventArgs(PrintViewModel printViewModel, PaperSize paperSize, PaperOrientation orientation = PaperOrientation.Portrait, double overlap = DefaultOverlap, double heightThreshold = DefaultHeightThreshold)
		{
			PrintViewModel = printViewModel;
			// Landscape swaps the sides: A4 landscape gives a Width of 1122.24 and a Height of
			// 793.92.
			Width = orientation == PaperOrientation.Portrait ? PaperSizes[paperSize].Width : PaperSizes[paperSize].Height;
			Height = orientation == PaperOrientation.Portrait ? PaperSizes[paperSize].Height : PaperSizes[paperSize].Width;
			Overlap = overlap;
			HeightThreshold = heightThreshold;
		}

		/// <summary>
		/// Builds a request without a PrintViewModel, so Matches, PlayerSummaries and ReportType
		/// return the stored values, and overlap and threshold take their defaults.
		/// </summary>
		public PrintEventArgs(MatchEventSummary match, LeaderboardPlayerSummary[] playerSummaries, PrintReportType reportType, PaperSize paperSize, PaperOrientation paperOrientation, PrintQueue printQueue = null)
		{
			_match = match;
			_playerSummaries = playerSummaries;
			_reportType = reportType;
			Width = paperOrientation == PaperOrientation.Portrait ? PaperSizes[paperSize].Width : PaperSizes[paperSize].Height;
			Height = paperOrientation == PaperOrientation.Portrait ? PaperSizes[paperSize].Height : PaperSizes[paperSize].Width;
			Overlap = DefaultOverlap;
			HeightThreshold = DefaultHeightThreshold;

			// Only a non-null queue sets AutoPrint; with null, AutoPrint stays false and
			// PrintQueue stays null.
			if (printQueue != null)
			{
				AutoPrint = true;
				PrintQueue = printQueue;
			}
		}
	
		public bool AutoPrint { get; private set; } = false;		
		public double Height { get; private set; }
		public double HeightThreshold { get; private set; }
		public double Overlap { get; private set; }
		public PrintViewModel PrintViewModel { get; }
		/// <summary>
		/// Null when no PrintViewModel is set, as happens with the third constructor.
		/// </summary>
		public string ReportTitle => PrintViewModel?.PrintReportType.ToString();
		public double Width { get; private set; }
		public PrintQueue PrintQueue { get; private set; } = null;

		/// <summary>
		/// If PrintViewModel or its SelectedMatches is null, this yields a one-element sequence
		/// holding the stored match, which is null after the first two constructors.
		/// </summary>
		public IEnumerable<MatchEventSummary> Matches => PrintViewModel?.SelectedMatches ?? new MatchEventSummary[] { _match };
		public LeaderboardPlayerSummary[] PlayerSummaries => PrintViewModel?.SelectedPlayers ?? _playerSummaries;
		public PrintReportType ReportType => PrintViewModel?.PrintReportType ?? _reportType;
	}
}
