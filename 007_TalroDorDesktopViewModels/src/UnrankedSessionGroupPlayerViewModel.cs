/*
 * Wraps one player slot of an unranked session group for editing and turns it back into
 * UnrankedSessionGroupPlayer records. A slot is either created empty in edit mode or loaded from a
 * stored record. Property setters go through the base class's value tracking, and the conversion
 * methods keep or replace the identity and time fields.
 */
using TalroDor.Web.Data.Models;
using System;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
  public class UnrankedSessionGroupPlayerViewModel : BaseViewModel<UnrankedSessionGroupPlayerViewModel>
  {
    /// <summary>
    /// Creates a blank slot with a fresh Id; Name stays unset so the slot counts as empty, and
    /// editing starts enabled.
    /// </summary>
    public UnrankedSessionGroupPlayerViewModel(Guid unrankedSessionGroupId, int orderNumber)
    {
      Id = Guid.NewGuid();
      UnrankedSessionGroupId = unrankedSessionGroupId;
      OrderNumber = orderNumber;
      EditModeEnabled = true;
    }

    /// <summary>
    /// Loads a stored record and keeps its Id; edit mode is not switched on here.
    /// </summary>
    public UnrankedSessionGroupPlayerViewModel(UnrankedSessionGroupPlayer player)
    {
      Id = player.Id;
      UnrankedSessionGroupId = player.UnrankedSessionGroupId;
      Name = player.Name;
      OrderNumber = player.OrderNumber;
      UpdatedDateTime = player.UpdatedDateTime;
    }

    public Guid Id { get; set; }
    public Guid UnrankedSessionGroupId { get; set; }
    public bool IsEmptySlot => string.IsNullOrEmpty(Name);
    /// <summary>
    /// OrderNumber is zero-based, so an unnamed slot with OrderNumber 2 shows as --empty 3--.
    /// </summary>
    public string DisplayName => IsEmptySlot ? string.Format("--empty {0}--", OrderNumber + 1) : Name;
    public string Name
    {
      get
      {
        return GetValue(c => c.Name);
      }
      set
      {
        // DisplayName and IsEmptySlot are both derived from Name, so they are passed along as
        // dependents of this change.
        SetValue(c => c.Name, value, c => c.DisplayName, c => c.IsEmptySlot);
      }
    }
    public bool EditModeEnabled
    {
      get
      {
        return GetValue(c => c.EditModeEnabled);
      }
      set
      {
        SetValue(c => c.EditModeEnabled, value);
      }
    }
    public int OrderNumber
    {
      get
      {
        return GetValue(c => c.OrderNumber);
      }
      set
      {
        // Only DisplayName depends on OrderNumber, so only it is passed along as a dependent.
        SetValue(c => c.OrderNumber, value, c => c.DisplayName);
      }
    }
    public DateTime UpdatedDateTime
    {
      get
      {
        return GetValue(c => c.UpdatedDateTime);
      }
      set
      {
        SetValue(c => c.UpdatedDateTime, value);
      }
    }

    /// <summary>
    /// Keeps this slot's Id and order but takes the name from the caller rather than from the Name
    /// property, and stamps the current UTC time.
    /// </summary>
    public UnrankedSessionGroupPlayer GetUnrankedSessionGroupPlayer(string playerName)
    {
      return new UnrankedSessionGroupPlayer
      {
        Name = playerName,
        Id = Id,
        OrderNumber = OrderNumber,
        UnrankedSessionGroupId = UnrankedSessionGroupId,
        UpdatedDateTime = DateTime.UtcNow
      };
    }
    
    /// <summary>
    /// Copies name and order into the new group under a fresh Id; unlike the other overload it
    /// leaves UpdatedDateTime unset.
    /// </summary>
    public UnrankedSessionGroupPlayer Duplicate(UnrankedSessionGroup newGroup)
    {
      var device = new UnrankedSessionGroupPlayer
      {
        Id = Guid.NewGuid(),
        Name = Name,
        OrderNumber = OrderNumber,
        UnrankedSessionGroupId = newGroup.Id
      };
      return device;
    }

    /// <summary>
    /// Takes the group Id and name from the caller, gives the copy a fresh Id and stamps the
    /// current UTC time.
    /// </summary>
    public UnrankedSessionGroupPlayer Duplicate(Guid groupId, string playerName)
    {
      var device = new UnrankedSessionGroupPlayer
      {
        Id = Guid.NewGuid(),
        Name = playerName,
        OrderNumber = OrderNumber,
        UnrankedSessionGroupId = groupId,
        UpdatedDateTime = DateTime.UtcNow
      };
      return device;
    }
  }
}
