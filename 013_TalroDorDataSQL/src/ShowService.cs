/*
 * Keeps shows, their events and facility fields, game-mode default shows and show-preview defaults
 * in the local database, and pulls shows and facility fields from a web API. Each local read or
 * write of shows, events, game-mode defaults or preview defaults holds the static ShowLock and
 * uses a new IceContext. A connectivity flag is recomputed at construction, whenever network
 * availability changes, and after a successful login while disconnected. Synchronizing and
 * uploading run only while that flag is set and the sync state is Idle. SynchronizeLocalDatabase
 * stores facility fields first, then passes each downloaded show through SaveShow so that its
 * newer-wins rule applies, and reports state changes through SynchronizeStateChanged.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using TalroDor.Common.Enums;
using TalroDor.Common.EventArguments;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.Helpers;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;

namespace TalroDor.Data.SQL
{
    public class ShowService : IShowService
    {
        private readonly IWebApiService _webApiService;
        private readonly NetUtility _netUtility;
        /// <summary>
        /// Static, so all ShowService instances share this one lock.
        /// </summary>
        private static readonly object ShowLock = new object();
        /// <summary>
        /// Assigned only in CheckInternetConnectionStatus. Both SynchronizeLocalDatabase and
        /// UploadShows refuse to run while it is false.
        /// </summary>
        private bool _isConnectedToIceApi;
        /// <summary>
        /// Changed only through OnSynchronizeStateChanged, so every change raises
        /// SynchronizeStateChanged.
        /// </summary>
        private BarracksSyncState _barracksSyncState;

        public event EventHandler<BarracksSyncArgs> SynchronizeStateChanged;

        /// <summary>
        /// Resolves the web API service from Container and delegates to the other constructor.
        /// </summary>
        public ShowService() : this(Container.GetObject<IWebApiService>())
        {
        }

        public ShowService(IWebApiService webApiService)
        {
            _webApiService = webApiService;
            // The handler is attached before the first check, so a login that succeeds later can
            // turn the connected flag on.
            _webApiService.SuccessfulLogin += WebApiServiceOnSuccessfulLogin;
            _netUtility = new NetUtility();

            // Listen for changes in network connectivity
            NetworkChange.NetworkAvailabilityChanged += (sender, args) => CheckInternetConnectionStatus();

            // Sets the connected flag for the new instance.
            CheckInternetConnectionStatus();
        }

        private void WebApiServiceOnSuccessfulLogin(object sender, EventArgs e)
        {
            // A login re-evaluates connectivity only while disconnected. Once the flag is true,
            // logins leave it unchanged.
            if (!_isConnectedToIceApi)
            {
                CheckInternetConnectionStatus();
            }
        }

        public IEnumerable<Show> GetShows()
        {
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    // Events and each facility-field link with its FacilityField are loaded
                    // eagerly. No IsDeleted filter is applied, so soft-deleted shows are returned
                    // too.
                    return context.Shows
                        .Include(x => x.Events)
                        .Include(x => x.ShowFacilityFields.Select(f => f.FacilityField))
                        .ToList();
                }
            }
        }

        public Show GetShow(Guid? id)
        {
            // A null id returns null without opening a context.
            if (!id.HasValue)
                return null;
            
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    // Only Events are included, not facility fields, and the result is null when
                    // no show has this id.
                    return context.Shows.Include(x => x.Events).FirstOrDefault(x => x.Id == id);
                }
            }
        }

        // saves show, show facility fields, and show events
        public void SaveShow(Show show)
        {
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    // For an existing show the incoming copy wins only if its LastUpdated is
                    // strictly later. An equal or older timestamp leaves the show, its events and
                    // its facility fields untouched.
                    var dbShow = context.Shows.FirstOrDefault(x => x.Id == show.Id);

                    if (dbShow != null)
                    {
                        if (show.LastUpdated > dbShow.LastUpdated)
                        {
                            // show is newer; update db with updated show and events
                            context.Entry(dbShow).CurrentValues.SetValues(show);

                            // remove events
                            foreach (var dbEvent in dbShow.Events.ToList())
                            {
                                // Stored events whose Id is absent from the incoming show are
                                // deleted. Matching events are overwritten below, and unmatched
                                // incoming events are added.
                                if (show.Events.All(x => x.Id != dbEvent.Id))
                                    context.ShowEvents.Remove(dbEvent);
                            }

                            // add/update events
                            foreach (var showEvent in show.Events)
                            {
                                var dbShowEvent = dbShow.Events.FirstOrDefault(x => x.Id == showEvent.Id);
                                if (dbShowEvent != null)
                                {
                                    context.Entry(dbShowEvent).CurrentValues.SetValues(showEvent);
                                }
                                else
                                {
                                    context.ShowEvents.Add(showEvent);
                                }
                            }

                            // remove facility fields
                            foreach (var dbShowFacilityField in dbShow.ShowFacilityFields.ToList())
                            {
                                // Facility links are removed when their FacilityFieldId is absent,
                                // but the update step below matches on both FacilityFieldId and
                                // ShowId.
                                if (show.ShowFacilityFields.All(x => x.FacilityFieldId != dbShowFacilityField.FacilityFieldId))
                                    context.ShowFacilityFields.Remove(dbShowFacilityField);
                            }

                            // add/update facility fields
                            foreach (var facilityField in show.ShowFacilityFields)
                            {
                                // For example, an incoming link with the same FacilityFieldId and
                                // a different ShowId survives the removal step but finds no match
                                // here, so it is added as a new row.
                                var dbShowFacilityField = dbShow.ShowFacilityFields.FirstOrDefault(x => x.FacilityFieldId == facilityField.FacilityFieldId && x.ShowId == facilityField.ShowId);
                                if (dbShowFacilityField != null)
                                {
                                    context.Entry(dbShowFacilityField).CurrentValues.SetValues(facilityField);
                                }
                                else
                                {
                                    context.ShowFacilityFields.Add(facilityField);
                                }
                            }
                        }
                    }
                    else if (!show.IsDeleted)
                    {
                        // add new show
                        context.Shows.AddOrUpdate(show);
                        // A new show arriving already soft-deleted is not stored. A new show that
                        // is not deleted is upserted with each of its events.
                        foreach (var showEvent in show.Events)
                        {
                            context.ShowEvents.AddOrUpdate(showEvent);
                        }
                    }
                    
                    // Runs on every path, so an ignored older show commits nothing.
                    context.SaveChanges();
                }
            }
        }

        public void DeleteShow(Show show)
        {
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    var dbShow = context.Shows.Include(x => x.Events).FirstOrDefault(x => x.Id == show.Id);

                    if (dbShow != null)
                    {
                        // A soft delete: the row and its events stay in the database and only the
                        // flag changes.
                        dbShow.IsDeleted = true;
                    }

                    context.SaveChanges();
                }
            }
        }

        public void SaveGameModeShow(GameMode toGameMode)
        {
            // Guid.Empty is turned into null on the caller's own object before it is stored. Only
            // DefaultShowId is copied, and an unknown game mode is ignored.
            if (toGameMode.DefaultShowId == Guid.Empty)
                toGameMode.DefaultShowId = null;

            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    var dbGameMode = context.GameModes.FirstOrDefault(x => x.Id == toGameMode.Id);

                    if (dbGameMode != null)
                    {
                        dbGameMode.DefaultShowId = toGameMode.DefaultShowId;
                    }

                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Deletes specified show event from local database.
        /// </summary>
        /// <param name="showEvent"> Show Event to delete.</param>
        public void DeleteShowEvent(ShowEvent showEvent)
        {
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    var dbShowEvent = context.ShowEvents.FirstOrDefault(x => x.Id == showEvent.Id);

                    if (dbShowEvent != null)
                    {
                        // Unlike DeleteShow, this physically removes the event row. An unknown Id
                        // changes nothing.
                        context.ShowEvents.Remove(dbShowEvent);
                    }

                    context.SaveChanges();
                }
            }
        }

        public IEnumerable<ShowPreviewDefault> GetShowPreviewDefaults()
        {
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    return context.ShowPreviewDefaults.ToList();
                }
            }
        }

        public void SaveShowPreviewDefault(ShowPreviewDefault showPreviewDefault)
        {
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    // Matches by Name and only updates existing defaults. An unknown name is
                    // ignored, whereas SaveShowPreviewDefaults adds it.
                    var dbDefault = context.ShowPreviewDefaults.FirstOrDefault(x => x.Name == showPreviewDefault.Name);

                    if (dbDefault != null)
                    {
                        dbDefault.Value = showPreviewDefault.Value;
                    }

                    context.SaveChanges();
                }
            }
        }

        public void SaveShowPreviewDefaults(IEnumerable<ShowPreviewDefault> showPreviewDefaults)
        {
            lock (ShowLock)
            {
                using (var context = new IceContext())
                {
                    foreach (var showPreviewDefault in showPreviewDefaults)
                    {
                        // Each entry is looked up by Name in the database. Existing rows get the
                        // new Value, and new names are added as rows.
                        var dbDefault = context.ShowPreviewDefaults.FirstOrDefault(x => x.Name == showPreviewDefault.Name);

                        if (dbDefault != null)
                        {
                            dbDefault.Value = showPreviewDefault.Value;
                        }
                        else
                        {
                            context.ShowPreviewDefaults.Add(showPreviewDefault);
                        }
                    }

                    context.SaveChanges();
                }
            }
        }

        public async Task SynchronizeLocalDatabase()
        {
            // Warning: Stop if already communicating with barracks website. NEVER REMOVE!
            lock (this)
            {
                // The check and the state change happen under the same lock, so a concurrent
                // second call sees a non-Idle state and returns. The lock is released before the
                // awaits below.
                if (!_isConnectedToIceApi || _barracksSyncState != BarracksSyncState.Idle)
                    return;

                OnSynchronizeStateChanged(BarracksSyncState.SyncingShowFields);
            }

            // get and save facility fields
            var facilityFields = await _webApiService.GetFacilityFields();

            // A null or empty response skips the facility-field step, and local fields are never
            // deleted here. An existing field only gets its Name updated.
            if (facilityFields != null && facilityFields.Any())
            {
                // add and update local facility fields
                using (var context = new IceContext())
                {
                    foreach (var barracksField in facilityFields)
                    {
                        var localField = context.FacilityFields.FirstOrDefault(x => x.Id == barracksField.Id);

                        if (localField == null)
                        {
                            context.FacilityFields.Add(new FacilityField
                            {
                                FacilityId = barracksField.FacilityId,
                                Id = barracksField.Id,
                                Name = barracksField.Name
                            });
                        }
                        else
                        {
                            localField.Name = barracksField.Name;
                        }
                    }

                    context.SaveChanges();
                }
            }

            // get and save shows
            var shows = await _webApiService.GetShows();

            if (shows != null && shows.Any())
            {
                // Each API show is converted and saved through SaveShow, which takes ShowLock per
                // show and keeps the stored copy unless the downloaded one is newer.
                shows.Select(ShowFactory.From).ForEach(x => SaveShow(x));
            }

            // Returns the state to Idle, which lets later synchronizations and uploads proceed.
            OnSynchronizeStateChanged(BarracksSyncState.Idle);
        }

        public bool UploadShows()
        {
            // Only checks the state and does not change it, so the upload itself does not mark the
            // service busy.
            lock (this)
            {
                // stop if already communicating with barracks website
                if (!_isConnectedToIceApi || _barracksSyncState != BarracksSyncState.Idle)
                    return false;
            }

            // All local shows, soft-deleted ones included, are converted and posted. The call
            // blocks on the async post and returns its boolean result.
            var shows = GetShows().Select(x => ShowFactory.From(x));

            if (_webApiService.PostShowsUpload(shows).GetAwaiter().GetResult())
                return true;
            return false;
        }

        private void OnSynchronizeStateChanged(BarracksSyncState syncState)
        {
            // The state is stored before subscribers are notified, so handlers see the new value.
            // With no subscribers only the state changes.
            _barracksSyncState = syncState;

            var eventArgs = new BarracksSyncArgs(syncState);
            SynchronizeStateChanged?.Invoke(this, eventArgs);
        }

        private void CheckInternetConnectionStatus()
        {
            // Connected means both that login credentials are present and that the internet is
            // reachable. Either one missing clears the flag.
            _isConnectedToIceApi = _webApiService.HasLoginCredentials && _netUtility.IsConnectedToInternet();
        }
    }
}
