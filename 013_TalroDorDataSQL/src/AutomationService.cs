/*
 * Keeps a local Entity Framework store (IceContext) of facility fields, mission cards, show cards
 * and mobile devices in step with a remote web API reached through IWebApiService. Read methods
 * open a short-lived context each and return materialized lists with related rows eagerly loaded.
 * Save and delete methods change the local database first and then send the same change to the
 * API. The Synchronize methods pull fields and cards from the API and merge them into the local
 * rows. They do this only while the _isConnectedToIceApi flag is true; that flag is recomputed at
 * construction, on network availability changes and on a successful login while disconnected.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using FacilityField = TalroDor.Data.FacilityField;
using MissionCard = TalroDor.Data.MissionCard;
using MissionCardFacilityField = TalroDor.Data.MissionCardFacilityField;
using MissionCardGroup = TalroDor.Data.MissionCardGroup;
using MissionCardGroupMission = TalroDor.Data.MissionCardGroupMission;
using MobileDevice = TalroDor.Data.MobileDevice;
using ShowCard = TalroDor.Data.ShowCard;
using ShowCardShow = TalroDor.Data.ShowCardShow;

namespace TalroDor.Data.SQL
{
    /// <summary>
    /// Each public method creates and disposes its own IceContext, so no tracked entities are
    /// shared between calls. The only state kept across calls is the connection flag.
    /// </summary>
    public class AutomationService : IAutomationService
    {
        /// <summary>
        /// The API client. It is also the source of the SuccessfulLogin event subscribed in the
        /// constructor.
        /// </summary>
        private readonly IWebApiService _webApiService;
        private readonly NetUtility _netUtility;

        /// <summary>
        /// True only when the API client holds login credentials and NetUtility reports internet
        /// access. The Synchronize methods read it under lock(this) before doing any remote work.
        /// </summary>
        private bool _isConnectedToIceApi;

	    /// <summary>
	    /// Resolves the API client through Container.GetObject and chains to the injecting
	    /// constructor.
	    /// </summary>
	    public AutomationService()
            : this(Container.GetObject<IWebApiService>()) {}

        public AutomationService(IWebApiService webApiService)
	    {
            _webApiService = webApiService;
            // Subscribed before the first check, so a login that happens later can raise the flag
            // if it started out false.
            _webApiService.SuccessfulLogin += WebApiServiceOnSuccessfulLogin;
            _netUtility = new NetUtility();
            // NetworkAvailabilityChanged is a static event raised by the runtime when network
            // availability changes. The lambda ignores its arguments and just recomputes the flag.
            NetworkChange.NetworkAvailabilityChanged += (sender, args) => CheckInternetConnectionStatus();

            // Sets the initial flag value; until this runs the field holds its default of false.
            CheckInternetConnectionStatus();
	    }

        /// <summary>
        /// Gets all of the FacilityFields for the given <paramref name="facilityId"/>
        /// </summary>
        public IEnumerable<FacilityField> GetFacilityFields(Guid facilityId)
        {
            // ToList runs the query before the using block disposes the context, so callers get a
            // filled list rather than a deferred query over a disposed context. An unknown
            // facilityId yields an empty list.
            using (var context = new IceContext())
                return context.FacilityFields.Where(x => x.FacilityId == facilityId).ToList();
        }

        /// <summary>
        /// Gets the <see cref="MissionCard"/> for the given <paramref name="missionCardId"/>
        /// </summary>
        public MissionCard GetMissionCard(Guid missionCardId)
        {
            // The Include paths load each group with its missions, and each link row with its
            // FacilityField, so callers can walk the graph after the context is gone. Returns null
            // when no card has this Id.
            using (var context = new IceContext())
                return context.MissionCards.Include(x => x.MissionCardGroups.Select(g => g.MissionCardGroupMissions))
                    .Include(x => x.MissionCardFacilityFields.Select(y => y.FacilityField))
                    .FirstOrDefault(x => x.Id == missionCardId);
        }

        /// <summary>
        /// Gets all of the <see cref="MissionCard"/>s for the given <paramref name="facilityId"/>
        /// </summary>
        public IEnumerable<MissionCard> GetMissionCards(Guid facilityId)
        {
            // Same eager loading as GetMissionCard, filtered by facility instead of Id; returns an
            // empty list when the facility has no cards.
            using (var context = new IceContext())
                return context.MissionCards.Where(x => x.FacilityId == facilityId)
                    .Include(x => x.MissionCardGroups.Select(g => g.MissionCardGroupMissions))
                    .Include(x => x.MissionCardFacilityFields.Select(y => y.FacilityField))
                    .ToList();
        }

        /// <summary>
        /// Gets all of the <see cref="ShowCard"/>s for the given <paramref name="facilityId"/>
        /// </summary>
        public IEnumerable<ShowCard> GetShowCards(Guid facilityId)
        {
            // Loads every ShowCardShow together with its show's facility fields and events, plus
            // the back-reference to the card itself, so the whole graph is usable after disposal.
            using (var context = new IceContext())
                return context.ShowCards.Where(x => x.FacilityId == facilityId)
                    .Include(x => x.ShowCardShows.Select(y => y.ShowCard))
                    .Include(x => x.ShowCardShows.Select(y => y.Show.ShowFacilityFields.Select(z => z.FacilityField)))
                    .Include(x => x.ShowCardShows.Select(y => y.Show.Events))
                    .ToList();
        }

        /// <summary>
        /// Saves the given <paramref name="missionCard"/>
        /// </summary>
        public void SaveMissionCard(MissionCard missionCard, bool? isDeleted = false)
        {
            // Both null and false take the save path; only an explicit true deletes. The local
            // delete runs before the API delete, and the API delete is sent even if no local card
            // matched.
            if (isDeleted.HasValue && isDeleted.Value)
            {
                DeleteLocalMissionCard(missionCard);
                UploadMissionCardDelete(missionCard);
                return;
            }

            // The local save runs first; if its SaveChanges throws, the upload is never attempted.
            SaveLocalMissionCard(missionCard);
            UploadMissionCard(missionCard);
        }

        /// <summary>
        /// Saves the given <paramref name="showCard"/>
        /// </summary>
        public void SaveShowCard(ShowCard showCard, bool? isDeleted = false)
        {
            // Same null/false/true handling as SaveMissionCard.
            if (isDeleted.HasValue && isDeleted.Value)
            {
                DeleteLocalShowCard(showCard);
                UploadShowCardDelete(showCard);
                return;
            }

            // SaveLocalShowCard does not own a context, so this method creates one and disposes it
            // before the upload.
            using (var db = new IceContext())
                SaveLocalShowCard(db, showCard);

            UploadShowCard(showCard);
        }

        /// <summary>
        /// Synchronizes the local <see cref="MissionCard"/> records
        /// </summary>
        public async Task SynchronizeMissionCards()
        {
            // The lock only guards reading the flag and is released before any await. The flag is
            // checked once, so the rest of the method still runs if connectivity is lost
            // afterwards.
            lock (this)
            {
                if (!_isConnectedToIceApi)
                    return;
            }

            // Upserts facility fields by Id. An existing field gets only its Name overwritten,
            // while a missing one is added. Local fields absent from the response are kept. A null
            // or empty response skips straight to the cards.
            var fields = await _webApiService.GetFacilityFields();
            if (fields != null && fields.Any())
            {
                using (var context = new IceContext())
                {
                    foreach (var barracksField in fields)
                    {
                        // FirstOrDefault on the DbSet queries the database and does not see fields
                        // added earlier in this loop, so the response is expected to hold each Id
                        // once.
                        var facilityField = context.FacilityFields.FirstOrDefault(x => x.Id == barracksField.Id);
                        if (facilityField == null)
                        {
                            context.FacilityFields.Add(new FacilityField
                            {
                                FacilityId = barracksField.FacilityId,
                                Id = barracksField.Id,
                                Name = barracksField.Name
                            });
                        }
                        else
                            facilityField.Name = barracksField.Name;
                    }

                    // One SaveChanges stores every added and renamed field together.
                    context.SaveChanges();
                }
            }

            // Fields are stored before cards, so the facility-field links inside the cards can
            // refer to rows that already exist locally. The links carry no Id of their own and are
            // matched later by FacilityFieldId.
            var cards = await _webApiService.GetMissionCards();
            if (cards != null && cards.Any())
            {
                // Each card is saved through SaveLocalMissionCard, which opens its own context and
                // calls SaveChanges. A failure partway leaves the earlier cards stored. ForEach
                // here is the PelbeNo extension on IEnumerable.
                cards.Select(x => new MissionCard
                    {
                        Id = x.Id,
                        MinimumPlayers = x.MinimumPlayers,
                        MaximumPlayers = x.MaximumPlayers,
                        Countdown = x.Countdown,
                        Name = x.Name,
                        FacilityId = x.FacilityId,
                        MissionCardGroups = x.MissionCardGroups.Select(g => new MissionCardGroup
                        {
                            Id = g.Id,
                            Duration = g.Duration,
                            MissionCardId = g.MissionCardId,
                            Order = g.Order,
                            RepeatMission = g.RepeatMission,
                            MissionCardGroupMissions = g.MissionCardGroupMissions.Select(m => new MissionCardGroupMission
                            {
                                Id = m.Id,
                                GameModeType = m.GameModeType,
                                MissionCardGroupId = m.MissionCardGroupId
                            }).ToList()
                        }).ToList(),
                        MissionCardFacilityFields = x.MissionCardFacilityFields.Select(f => new MissionCardFacilityField
                        {
                            FacilityFieldId = f.FacilityFieldId,
                            MissionCardId = f.MissionCardId
                        }).ToList()
                    })
                    .ForEach(SaveLocalMissionCard);
            }
        }

        /// <summary>
        /// Synchronizes the local <see cref="ShowCard"/> records
        /// </summary>
        public async Task SynchronizeShowCards()
        {
            // Same connectivity gate as SynchronizeMissionCards.
            lock (this)
            {
                if (!_isConnectedToIceApi)
                    return;
            }

            // The field upsert is repeated here so this method can run on its own without
            // SynchronizeMissionCards having run first.
            var fields = await _webApiService.GetFacilityFields();
            if (fields != null && fields.Any())
            {
                using (var context = new IceContext())
                {
                    foreach (var barracksField in fields)
                    {
                        var facilityField = context.FacilityFields.FirstOrDefault(x => x.Id == barracksField.Id);
                        if (facilityField == null)
                            context.FacilityFields.Add(new FacilityField
                            {
                                FacilityId = barracksField.FacilityId,
                                Id = barracksField.Id,
                                Name = barracksField.Name
                            });
                        else
                            facilityField.Name = barracksField.Name;
                    }

                    context.SaveChanges();
                }
            }

            // Show cards are merged into one shared context after the fields are saved.
            var cards = await _webApiService.GetShowCards();
            if (cards != null && cards.Any())
            {
                using (var db = new IceContext())
                {
                    // Only links to shows already stored locally are kept; shows themselves are
                    // not synchronized here. Example: a card linking shows A and B, with only A
                    // stored, keeps just the A link.
                    var validShowIds = db.Shows.Select(x => x.Id).ToList();
                    // ToList maps all cards up front. The Contains check runs in memory against
                    // the loaded Id list, not in SQL.
                    var localShowCards = cards.Select(x => new ShowCard
                    {
                        Id = x.Id,
                        Name = x.Name,
                        FacilityId = x.FacilityId,
                        ShowCardShows = x.ShowCardShows.Where(scs => validShowIds.Contains(scs.ShowId))
                            .Select(f => new ShowCardShow
                            {
                                ShowId = f.ShowId,
                                ShowCardId = f.ShowCardId
                            }).ToList()
                    }).ToList();

                    // All cards share one context, and SaveLocalShowCard calls SaveChanges for
                    // each card, so cards processed before a failure stay stored.
                    foreach (var showCard in localShowCards)
                        SaveLocalShowCard(db, showCard);
                }
            }
        }

        /// <summary>
        /// Finds the given <see cref="MobileDevice"/>
        /// </summary>
        public MobileDevice FindDevice(string phoneId)
        {
            // Matches on PhoneId; returns null when no device has it.
            using (var context = new IceContext())
                return context.MobileDevices.FirstOrDefault(x => x.PhoneId == phoneId);
        }

        /// <summary>
        /// Adds the given <see cref="MobileDevice"/>
        /// </summary>
        public void AddDevice(MobileDevice device)
        {
            using (var context = new IceContext())
            {
                // Upsert keyed by PhoneId rather than by the entity key. SetValues copies the
                // scalar properties of device onto the stored row, and navigation properties are
                // not copied.
                var foundDevice = context.MobileDevices.FirstOrDefault(x => x.PhoneId == device.PhoneId);
                if (foundDevice != null)
                    context.Entry(foundDevice).CurrentValues.SetValues(device);
                else
                    context.MobileDevices.Add(device);

                context.SaveChanges();
            }
        }

        #region Upload Functions

        /// <summary>
        /// Maps the local entity graph onto the web model graph field by field. The three child
        /// collections must be non-null, or Select throws. The result of PostMissionCard is not
        /// used here.
        /// </summary>
        private void UploadMissionCard(MissionCard card)
        {
            _webApiService.PostMissionCard(new Web.Data.Models.MissionCard
            {
                Id = card.Id,
                MaximumPlayers = card.MaximumPlayers,
                MinimumPlayers = card.MinimumPlayers,
                Name = card.Name,
                FacilityId = card.FacilityId,
                Countdown = card.Countdown,
                MissionCardGroups = card.MissionCardGroups.Select(g => new Web.Data.Models.MissionCardGroup
                {
                    Id = g.Id,
                    Duration = g.Duration,
                    MissionCardId = g.MissionCardId,
                    Order = g.Order,
                    RepeatMission = g.RepeatMission,
                    MissionCardGroupMissions = g.MissionCardGroupMissions.Select(gm => new Web.Data.Models.MissionCardGroupMission
                    {
                        Id = gm.Id,
                        GameModeType = gm.GameModeType,
                        MissionCardGroupId = gm.MissionCardGroupId
                    }).ToList()
                }).ToList(),
                MissionCardFacilityFields = card.MissionCardFacilityFields.Select(f => new Web.Data.Models.MissionCardFacilityField
                {
                    FacilityFieldId = f.FacilityFieldId,
                    MissionCardId = f.MissionCardId
                }).ToList()
            });
        }

        /// <summary>
        /// Maps the card and its show links onto the web model; ShowCardShows must be non-null. The
        /// result of PostShowCard is not used here.
        /// </summary>
        private void UploadShowCard(ShowCard card)
        {
            _webApiService.PostShowCard(new Web.Data.Models.ShowCard
            {
                Id = card.Id,
                Name = card.Name,
                FacilityId = card.FacilityId,
                ShowCardShows = card.ShowCardShows.Select(c => new Web.Data.Models.ShowCardShow
                {
                    ShowId = c.ShowId,
                    ShowCardId = c.ShowCardId
                }).ToList()
            });
        }

        #endregion

        #region Save Functions

        /// <summary>
        /// A new card is added with its whole graph. An existing card is reconciled: stored
        /// children missing from the incoming card are removed, matching ones get their values
        /// copied, and new ones are added. Everything is saved with one SaveChanges.
        /// </summary>
        private void SaveLocalMissionCard(MissionCard card)
        {
            using (var db = new IceContext())
            {
                var foundCard = db.MissionCards
                    .Include(x => x.MissionCardGroups.Select(g => g.MissionCardGroupMissions))
                    .Include(x => x.MissionCardFacilityFields)
                    .FirstOrDefault(x => x.Id == card.Id);
                if (foundCard == null)
                {
                    // Add marks the card and every reachable group, mission and link row as Added.
                    db.MissionCards.Add(card);
                }
                else
                {
                    // SetValues copies only scalar properties of the card; its collections are
                    // reconciled below.
                    db.Entry(foundCard).CurrentValues.SetValues(card);

                    #region Handle Mission Groups

                    // ToList snapshots the collection, because removing entities changes it during
                    // iteration. A dropped group's missions are removed explicitly before the
                    // group itself.
                    foreach (var missionCardGroup in foundCard.MissionCardGroups.ToList())
                    {
                        // Example: stored groups {1,2} and incoming {2,3}. Group 1 and its
                        // missions are removed, group 2 is updated below, and group 3 is added.
                        if (card.MissionCardGroups.All(x => x.Id != missionCardGroup.Id))
                        {
                            foreach (var groupMission in missionCardGroup.MissionCardGroupMissions.ToList())
                                db.MissionCardGroupMissions.Remove(groupMission);

                            db.MissionCardGroups.Remove(missionCardGroup);
                        }
                    }

                    foreach (var missionCardGroup in card.MissionCardGroups)
                    {
                        var foundMissionCardGroup = foundCard.MissionCardGroups.FirstOrDefault(x => x.Id == missionCardGroup.Id);
                        if (foundMissionCardGroup != null)
                        {
                            db.Entry(foundMissionCardGroup).CurrentValues.SetValues(missionCardGroup);

                            #region Handle Mission Group Missions

                            // Missions get the same remove, update and add treatment within each
                            // group that survives, matched by mission Id.
                            foreach (var missionCardGroupMission in foundMissionCardGroup.MissionCardGroupMissions.ToList())
                            {
                                if (missionCardGroup.MissionCardGroupMissions.All(x => x.Id != missionCardGroupMission.Id))
                                    db.MissionCardGroupMissions.Remove(missionCardGroupMission);
                            }

                            foreach (var missionCardGroupMission in missionCardGroup.MissionCardGroupMissions)
                            {
                                var foundMissionCardGroupMission = foundMissionCardGroup.MissionCardGroupMissions.FirstOrDefault(x => x.Id == missionCardGroupMission.Id);
                                if (foundMissionCardGroupMission == null)
                                    db.MissionCardGroupMissions.Add(missionCardGroupMission);
                                else
                                    db.Entry(foundMissionCardGroupMission).CurrentValues.SetValues(missionCardGroupMission);
                            }

                            #endregion
                        }
                        else
                        {
                            // Adding a new group also adds the missions it carries as part of its
                            // graph.
                            db.MissionCardGroups.Add(missionCardGroup);
                        }
                    }

                    #endregion

                    #region Handle Mission Card Facility Fields

                    // Link rows are matched by FacilityFieldId, not by an Id of their own.
                    foreach (var missionCardFacilityField in foundCard.MissionCardFacilityFields.ToList())
                    {
                        if (card.MissionCardFacilityFields.All(x => x.FacilityFieldId != missionCardFacilityField.FacilityFieldId))
                            db.MissionCardFacilityFields.Remove(missionCardFacilityField);
                    }

                    foreach (var missionCardFacilityField in card.MissionCardFacilityFields)
                    {
                        var foundMissionCardFacilityField = foundCard.MissionCardFacilityFields.FirstOrDefault(x => x.FacilityFieldId == missionCardFacilityField.FacilityFieldId);
                        if (foundMissionCardFacilityField != null)
                            db.Entry(foundMissionCardFacilityField).CurrentValues.SetValues(missionCardFacilityField);
                        else
                            db.MissionCardFacilityFields.Add(missionCardFacilityField);
                    }

                    #endregion
                }

                // This single SaveChanges covers both the add path and the reconcile path.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// The caller owns and disposes db. Show links are matched by ShowId, and stored links
        /// missing from the incoming card are removed.
        /// </summary>
        private void SaveLocalShowCard(IceContext db, ShowCard card)
        {
            // Loads the stored card with its links in the caller's context, so the change tracker
            // sees them for removal and update.
            var foundCard = db.ShowCards.Include(x => x.ShowCardShows).FirstOrDefault(x => x.Id == card.Id);
            if (foundCard == null)
                db.ShowCards.Add(card);
            else
            {
                db.Entry(foundCard).CurrentValues.SetValues(card);

                // ToList snapshots the links, because Remove changes the collection during
                // iteration.
                foreach (var showCardShow in foundCard.ShowCardShows.ToList())
                {
                    if (card.ShowCardShows.All(x => x.ShowId != showCardShow.ShowId))
                        db.ShowCardShows.Remove(showCardShow);
                }

                foreach (var showCardShow in card.ShowCardShows)
                {
                    var foundShowCardShow = foundCard.ShowCardShows.FirstOrDefault(x => x.ShowId == showCardShow.ShowId);
                    if (foundShowCardShow != null)
                        db.Entry(foundShowCardShow).CurrentValues.SetValues(showCardShow);
                    else
                        db.ShowCardShows.Add(showCardShow);

                    // Runs after each incoming link, so links handled before a failure are already
                    // stored.
                    db.SaveChanges();
                }
            }

            // Covers the add path and the case where the incoming card has no links, where the
            // loop body never runs.
            db.SaveChanges();
        }

        #endregion

        #region Delete Functions

        /// <summary>
        /// Removes the link rows, missions, groups and then the card, all in one SaveChanges. Does
        /// nothing locally when the Id is not found.
        /// </summary>
        private void DeleteLocalMissionCard(MissionCard card)
        {
            using (var context = new IceContext())
            {
                var foundCard = context.MissionCards
                    .Include(x => x.MissionCardGroups.Select(g => g.MissionCardGroupMissions))
                    .Include(x => x.MissionCardFacilityFields)
                    .FirstOrDefault(x => x.Id == card.Id);
                if (foundCard == null)
                    return;

                context.MissionCardFacilityFields.RemoveRange(foundCard.MissionCardFacilityFields);
                context.MissionCardGroupMissions.RemoveRange(
                    foundCard.MissionCardGroups.SelectMany(x => x.MissionCardGroupMissions));
                context.MissionCardGroups.RemoveRange(foundCard.MissionCardGroups);
                context.MissionCards.Remove(foundCard);

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the card's show links and then the card in one SaveChanges; does nothing when
        /// the Id is not found.
        /// </summary>
        private void DeleteLocalShowCard(ShowCard card)
        {
            using (var context = new IceContext())
            {
                var foundCard = context.ShowCards.Include(x => x.ShowCardShows).FirstOrDefault(x => x.Id == card.Id);
                if (foundCard == null)
                    return;

                context.ShowCardShows.RemoveRange(foundCard.ShowCardShows);
                context.ShowCards.Remove(foundCard);

                context.SaveChanges();
            }
        }

        #endregion

        #region Delete Upload Functions

        /// <summary>
        /// Only the card Id is sent to the API.
        /// </summary>
        private void UploadMissionCardDelete(MissionCard card)
        {
            _webApiService.DeleteMissionCard(card.Id);
        }

        private void UploadShowCardDelete(ShowCard card)
        {
            _webApiService.DeleteShowCard(card.Id);
        }

        #endregion

        /// <summary>
        /// Rechecks only while the flag is false; a login never lowers a flag that is already true.
        /// </summary>
        private void WebApiServiceOnSuccessfulLogin(object sender, EventArgs e)
        {
            if (!_isConnectedToIceApi)
                CheckInternetConnectionStatus();
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the internet check is skipped when the API client has
        /// no login credentials.
        /// </summary>
        private void CheckInternetConnectionStatus()
        {
            _isConnectedToIceApi = _webApiService.HasLoginCredentials && _netUtility.IsConnectedToInternet();
        }
    }
}
