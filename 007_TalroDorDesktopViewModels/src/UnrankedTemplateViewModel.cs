/*
 * Wraps a stored unranked template for display, keeping its Id, name, creation time and session
 * list, and carrying the apply command supplied by the owner so the template can be applied from
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using TalroDor.Web.Data.Models;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class UnrankedTemplateViewModel : BaseViewModel<UnrankedTemplateViewModel>
    {
        public UnrankedTemplateViewModel(UnrankedTemplate unrankedTemplate, ICommand applyTemplateCommand)
        {
            TemplateId = unrankedTemplate.Id;
            Name = unrankedTemplate.Name;
            CreatedDateTime = unrankedTemplate.CreatedDateTime;
            // The model's session collection is assigned as is rather than turned into view
            // models.
            UnrankedTemplateSessions = unrankedTemplate.UnrankedTemplateSessions;
            ApplyTemplateCommand = applyTemplateCommand;
        }

        public Guid TemplateId { get; set; }
        public string Name { get => GetValue(c => Name); set => SetValue(c => Name, value); }
        public DateTime CreatedDateTime { get => GetValue(c => CreatedDateTime); set => SetValue(c => CreatedDateTime, value); }
        public ICommand ApplyTemplateCommand { get => GetValue(c => ApplyTemplateCommand); set => SetValue(c => ApplyTemplateCommand, value); }
        public ICollection<UnrankedTemplateSession> UnrankedTemplateSessions { get; set; }
    }
}
