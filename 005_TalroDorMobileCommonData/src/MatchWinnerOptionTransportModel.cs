/*
 * Carries a caption and a list of selectable winning teams. Each option holds display text, a
 * selection flag, a team color and a match team id.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchWinnerOptionsTransportModel
    {
        public string Caption { get; set; }
        public List<MatchWinnerOptionTransportModel> Options { get; set; }
    }

    public class MatchWinnerOptionTransportModel
    {
        public string Display { get; set; }
        public bool IsSelected { get; set; }
        public TeamColor TeamColor { get; set; }
        public Guid MatchTeamId { get; set; }
    }
}
