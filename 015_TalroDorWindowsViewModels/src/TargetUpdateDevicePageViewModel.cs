/*
 * Runs firmware updates for a page of wired targets. On load it subscribes to each target's
 * property changes and starts a timer that re-reads every target's version and connection state
 * every six seconds, reselecting targets whose state changed. Starting an update copies the
 * selected targets into a queue and updates them one at a time: each completion event removes the
 * finished target and starts the next, until the queue is empty and IsUpdating is cleared.
 * PageUnloaded removes the subscriptions, stops polling and clears every selection.
 */
namespace TalroDor.Windows.ViewModels
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Timers;
  using PelbeNo.Common.Languages;
  using PelbeNo.IO.Ports;
  using PelbeNo.IO.Ports.UsbDevice;
  using PelbeNo.IO.Ports.UsbDevice.EventArguments;
  using PelbeNo.IO.Ports.UsbDevice.Utility;
  using PelbeNo.Windows.Commands;
  using PelbeNo.Windows.ViewModels;

  public class TargetUpdateDevicePageViewModel : UpdateDevicePageViewModel
  {
    #region Fields

    /// <summary>
    /// Interval in milliseconds for System.Timers.Timer, so targets are polled every 6 seconds.
    /// </summary>
    private const int PingDeviceTimerTick = 6000;
    private Timer _pingDeviceTimer;

    /// <summary>
    /// Targets still waiting for an update; the first entry is the one in progress and is removed
    /// when its completion event arrives.
    /// </summary>
    private List<TargetViewModel> _updatingTargets = new List<TargetViewModel>();

    #endregion

    #region Constructors and Destructors

    public TargetUpdateDevicePageViewModel(IDeviceSoftwareInformation deviceSoftwareInformation, ISerialPortCommunicator serialPortCommunicator, IEnumerable<TargetViewModel> targetCollection)
      : base(deviceSoftwareInformation, serialPortCommunicator)
    {
      // Only wired targets are kept; other TargetViewModel kinds in the collection are dropped.
      this.Targets = new ObservableCollection<TargetWiredViewModel>(targetCollection.OfType<TargetWiredViewModel>());
      this.CurrentVersion = RetrieveUpdateFileService.GetLatestAvailableApplicationVersion(new VersionRequest(deviceSoftwareInformation));
    }

    #endregion

    #region Public Properties

    public ObservableCollection<TargetWiredViewModel> Targets
    {
      get { return this.GetValue((TargetUpdateDevicePageViewModel c) => c.Targets); }
      set { this.SetValue((TargetUpdateDevicePageViewModel c) => c.Targets, value); }
    }

    public override bool IsUpdateEnabled
    {
      // False while an update runs, and false when no target is selected, including when Targets
      // is empty.
      get { return !this.IsUpdating && this.Targets.Any(t => t.IsSelected); }
    }

    public Version CurrentVersion
    {
      get { return this.GetValue((TargetUpdateDevicePageViewModel c) => c.CurrentVersion); }
      set { this.SetValue((TargetUpdateDevicePageViewModel c) => c.CurrentVersion, value, c => c.RequiresUpdateDisplayString, c => c.RequiresUpdate, c => c.DisplayStatusMessage); }
    }

    public string RequiresUpdateDisplayString
    {
      get
      {
        // Counts only connected targets with a known version older than CurrentVersion; a count of
        // 1 uses the singular format, while 0 or 2 and up use the plural format with the count.
        var count = this.Targets.Count(t => t.IsConnected && t.Version != null && t.Version < this.CurrentVersion);
        return count == 1 ? string.Format(DisplayResources.TargetRequiresUpdateDisplayString, this.CurrentVersion) : string.Format(DisplayResources.TargetsRequiresUpdateDisplayString, count, this.CurrentVersion);
      }
    }

    public override string UpdateButtonText
    {
      get
      {
        if (this.IsUpdating)
        {
          return DisplayResources.Updating;
        }
        var count = this.Targets.Count(t => t.IsSelected);
        // RequiresUpdate chooses between the update and reapply wording, and the number of
        // selected targets is filled in.
        return string.Format(this.RequiresUpdate ? DisplayResources.UpdateSelected : DisplayResources.ReapplyUpdateSelected, count);
      }
    }

    public override bool RequiresUpdate
    {
      get { return !this.IsUpdating && this.Targets.Any(t => t.IsOutOfDate(this.CurrentVersion)); }
    }

    #endregion

    #region Public Methods and Operators

    public override void PageLoaded()
    {
      base.PageLoaded();

      //// add event handlers

      foreach (var target in this.Targets)
      {
        target.PropertyChanged += this.TargetPropertyChanged;
      }

      // Pinging immediately refreshes versions and connection states before the RequiresUpdate
      // check below uses them.
      this.StartPingDeviceTimer(true);

      // Everything is up to date, so update everything by default.
      // This will make it easier if the user just plugs in a device to update.
      if (!this.RequiresUpdate)
      {
        foreach (var target in this.Targets)
        {
          target.IsSelected = true;
        }
      }
    }

    public override void PageUnloaded()
    {
      base.PageUnloaded();

      //// remove event handlers

      this.StopPingDeviceTimer();

      foreach (var target in this.Targets)
      {
        target.PropertyChanged -= this.TargetPropertyChanged;
        // Handlers are already detached at this point, so clearing the selection does not run
        // TargetPropertyChanged.
        target.IsSelected = false;
      }
    }

    #endregion

    #region Methods

    protected override void UpdateDevice()
    {
      // The selection is copied when the update starts, so later selection changes do not alter
      // the running queue.
      this._updatingTargets = new List<TargetViewModel>(this.Targets.Where(t => t.IsSelected));
      this.TotalUpdateCount = this._updatingTargets.Count;

      // With nothing selected, IsUpdating is never set and no process starts.
      if (this.TotalUpdateCount > 0)
      {
        this.StartNextTargetUpdate();
      }
    }

    private void StartNextTargetUpdate()
    {
      var target = this._updatingTargets.FirstOrDefault();
      if (target != null)
      {
        this.UpdateProgressPercent = 0;
        // A new process is created for each target; its handlers are detached again in
        // UpdateTargetDeviceOnUpdateComplete.
        var updateDeviceProcess = new UpdateTargetDevice(target.Address, target.Version);
        updateDeviceProcess.UpdateComplete += this.UpdateTargetDeviceOnUpdateComplete;
        updateDeviceProcess.UpdateProgressChanged += this.UpdateTargetDeviceOnUpdateProgressChanged;
        updateDeviceProcess.Update();
        this.IsUpdating = true;
      }
      else
      {
        this.IsUpdating = false;
      }

      // Example with 3 selected targets: 3 queued gives 1, 1 queued gives 3, and an empty queue
      // gives 4.
      this.CurrentUpdateCount = this.TotalUpdateCount - this._updatingTargets.Count + 1;
    }

    #endregion

    #region Event Handling

    private void TargetPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var target = (TargetViewModel) sender;
      if (e.PropertyName == GetPropertyName<TargetViewModel>(c => c.IsSelected))
      {
        this.OnPropertyChanged(c => this.UpdateButtonText);
        // A disconnected target cannot stay selected, so its selection is cleared as soon as it is
        // set.
        if (!target.IsConnected && target.IsSelected)
        {
          target.IsSelected = false;
        }
      }
    }

    private void StartPingDeviceTimer(bool runImmediately)
    {
      if (this._pingDeviceTimer == null)
      {
        // The timer is created once and reused across loads; Elapsed runs PingTargets on a
        // thread-pool thread.
        this._pingDeviceTimer = new Timer(PingDeviceTimerTick);
        this._pingDeviceTimer.Elapsed += (o, e) => this.PingTargets();
      }
      if (runImmediately)
      {
        this.PingTargets();
      }

      if (!this._pingDeviceTimer.Enabled)
      {
        this._pingDeviceTimer.Start();
      }
    }

    private void StopPingDeviceTimer()
    {
      // Returns early when no timer exists yet or it is already stopped.
      if ((this._pingDeviceTimer == null) || (!this._pingDeviceTimer.Enabled))
      {
        return;
      }

      this._pingDeviceTimer.Stop();
    }

    private void PingTargets()
    {
      // The timer keeps firing during an update and after unload, but this check makes those ticks
      // do nothing.
      if (this.IsUpdating || !this.IsPageLoaded)
      {
        return;
      }

      foreach (var target in this.Targets)
      {
        var oldVersion = target.Version;
        // Holds true when the target was disconnected before this ping, so every ping of a
        // previously disconnected target resets its selection.
        var wasConnected = !target.IsConnected;
        target.RetrieveVersionAndSetConnectionStatus();
        if (target.Version != oldVersion || wasConnected)
        {
          // Overrides any manual choice for this target: it becomes selected exactly when it is
          // out of date.
          target.IsSelected = target.IsOutOfDate(this.CurrentVersion);
          this.OnPropertyChanged<TargetUpdateDevicePageViewModel, object>(c => c.RequiresUpdateDisplayString);
          this.OnPropertyChanged(c => this.RequiresUpdate);
          this.OnPropertyChanged(c => this.DisplayUpToDate);
        }
      }

      // Makes bound commands re-evaluate CanExecute after polling.
      RelayCommand.FireCanExecuteChanged();
    }

    private void UpdateTargetDeviceOnUpdateProgressChanged(object sender, TargetUpdateProgressChangedEventArgs args)
    {
      this.UpdateProgressPercent = args.UpdateProgressPercent;
    }

    private void UpdateTargetDeviceOnUpdateComplete(object sender, TargetUpdateCompleteEventArgs args)
    {
      var process = (UpdateTargetDevice) sender;
      // The finished process is detached because each target gets its own process.
      process.UpdateComplete -= this.UpdateTargetDeviceOnUpdateComplete;
      process.UpdateProgressChanged -= this.UpdateTargetDeviceOnUpdateProgressChanged;

      // The finished target is found by the address carried in the event arguments.
      var target = this._updatingTargets.FirstOrDefault(t => t.Address == args.TargetAddress);
      if (target != null)
      {
        // The version reported by the event is stored right away rather than waiting for the next
        // ping.
        target.Version = args.CurrentVersion;
        this._updatingTargets.Remove(target);
        this.StartNextTargetUpdate();
      }
      else
      {
        this.StartNextTargetUpdate();
      }
    }

    #endregion
  }
}
