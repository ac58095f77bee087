/*
 * Converts the tagging-session domain objects (event descriptions, metadata, period ids, periods,
 * games, game time and activity reports) to and from their TaggingSessionService gRPC messages,
 * with one ToGrpc/FromGrpc overload pair per type. The composite converters are built from the
 * smaller ones: a game converts its metadata and each period, and a game time converts its type,
 * state and each time point. Wall-clock timestamps go through the caller-supplied toServerTime or
 * toLocalTime delegate, so the class keeps no clock state of its own. Game-clock values and
 * Frequency are copied unchanged. Most ToGrpc overloads turn a null input into an empty message,
 * and most FromGrpc overloads turn a null message into null. The game, game-time, time-point and
 * period-id-to-message overloads have no null guard, so their callers must pass non-null objects.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
    class DataConversion
    {
        /// <summary>
        /// Only CueIn and CueOut go through toServerTime; the text fields are copied as they are.
        /// </summary>
        internal static TaggingSessionService.rpcTaggingEventInformation ToGrpc(EventDescription eventDescription,
            Func<long, long> toServerTime)
        {
            // A null description still produces a message, so the caller always gets a non-null
            // object to put on the wire.
            if(eventDescription == null)
            {
                return new TaggingSessionService.rpcTaggingEventInformation();
            }

            // Null strings become string.Empty because protobuf string setters reject null, as the
            // Value setter in rpcGameId shows with CheckNotNull.
            var rpcEventInformation = new TaggingSessionService.rpcTaggingEventInformation()
            {
                Label = eventDescription.Label ?? string.Empty, 
                Description = eventDescription.Description ?? string.Empty,
                Color = eventDescription.Color ?? string.Empty,
                CueIn = toServerTime(eventDescription.CueIn),
                CueOut = toServerTime(eventDescription.CueOut)
            };

            // Keywords is a list of lists, and each inner list becomes one rpcKeywordList. For
            // example, [["goal","left"],["foul"]] gives two entries. A null list and an empty list
            // both leave the repeated field empty.
            if (eventDescription.Keywords != null && eventDescription.Keywords.Count > 0)
            {
                foreach (var keywords in eventDescription.Keywords)
                {
                    var rpcKeynwordsList = new TaggingSessionService.rpcKeywordList(keywords);
                    rpcEventInformation.Keywords.Add(rpcKeynwordsList);
                }
            }

            return rpcEventInformation;
        }

        /// <summary>
        /// This is the inverse of the ToGrpc overload above: the cue times go through toLocalTime
        /// and the strings are copied as they are.
        /// </summary>
        internal static EventDescription FromGrpc(TaggingSessionService.rpcTaggingEventInformation rpcEventInformation, 
            Func<long, long> toLocalTime)
        {
            if(rpcEventInformation == null)
            {
                return null;
            }

            var eventDescription = new EventDescription()
            {
                Label = rpcEventInformation.Label,
                Description = rpcEventInformation.Description,
                Color = rpcEventInformation.Color,
                CueIn = toLocalTime(rpcEventInformation.CueIn),
                CueOut = toLocalTime(rpcEventInformation.CueOut),
            };

            // Keywords stays null when the message carries none. An empty keyword list sent
            // through ToGrpc therefore comes back as null, not as an empty list.
            if (rpcEventInformation.Keywords != null && rpcEventInformation.Keywords.Count > 0)
            {
                eventDescription.Keywords = new List<List<string>>();
                foreach (var rpcKeyword in rpcEventInformation.Keywords)
                {
                    // Each inner list is copied into a new List<string>, so the result does not
                    // share the message's collection.
                    eventDescription.Keywords.Add(new List<string>(rpcKeyword.List));
                }
            }

            return eventDescription;
        }

        /// <summary>
        /// There is no null check, so periodId must not be null. Both ids are copied without any
        /// validity test.
        /// </summary>
        internal static TaggingSessionService.rpcPeriodId ToGrpc(IPeriodId periodId)
        {
            return new TaggingSessionService.rpcPeriodId()
            {
                Id = periodId.Id,
                ParentGameId = periodId.ParentGameId
            };
        }

        /// <summary>
        /// If either field equals the matching field of rpcPeriodId.Invalid, the id is treated as
        /// absent and null is returned. A half-valid id is dropped entirely. The method reads
        /// rpcPeriodId without a null check.
        /// </summary>
        internal static IPeriodId FromGrpc(TaggingSessionService.rpcPeriodId rpcPeriodId)
        {
            if (rpcPeriodId.Id == TaggingSessionService.rpcPeriodId.Invalid.Id ||
                rpcPeriodId.ParentGameId == TaggingSessionService.rpcPeriodId.Invalid.ParentGameId)
            {
                return null;
            }

            return new PeriodId
            {
                Id = rpcPeriodId.Id,
                ParentGameId = rpcPeriodId.ParentGameId
            };
        }

        /// <summary>
        /// This follows the same pattern as the event conversion: null gives an empty message, null
        /// strings become empty, and each inner keyword list becomes one rpcKeywordList.
        /// </summary>
        internal static TaggingSessionService.rpcMetadata ToGrpc(IMetadata metadata)
        {
            if (metadata == null)
            {
                return new TaggingSessionService.rpcMetadata();
            }

            var rpcMetadata = new TaggingSessionService.rpcMetadata()
            {
                Label = metadata.Label ?? string.Empty,
                Description = metadata.Description ?? string.Empty
            };

            if (metadata.Keywords != null && metadata.Keywords.Count > 0)
            {
                foreach (var keywords in metadata.Keywords)
                {
                    var rpcKeynwordsList = new TaggingSessionService.rpcKeywordList(keywords);
                    rpcMetadata.Keywords.Add(rpcKeynwordsList);
                }
            }

            return rpcMetadata;
        }

        /// <summary>
        /// A null message gives null metadata. Keywords is left null when the message has none, so
        /// callers must handle a null Keywords.
        /// </summary>
        internal static IMetadata FromGrpc(TaggingSessionService.rpcMetadata rpcMetadata)
        {
            if (rpcMetadata == null)
            {
                return null;
            }

            var metadata = new Metadata
            {
                Label = rpcMetadata.Label,
                Description = rpcMetadata.Description
            };

            if (rpcMetadata.Keywords != null && rpcMetadata.Keywords.Count > 0)
            {
                metadata.Keywords = new List<List<string>>();
                foreach (var rpcKeyword in rpcMetadata.Keywords)
                {
                    metadata.Keywords.Add(new List<string>(rpcKeyword.List));
                }
            }

            return metadata;
        }

        /// <summary>
        /// The rpcPeriodId is built inline with the same fields as ToGrpc(IPeriodId), so
        /// period.PeriodId must be non-null. Null Metadata becomes an empty rpcMetadata through the
        /// overload.
        /// </summary>
        internal static TaggingSessionService.rpcPeriod ToGrpc(IPeriod period, Func<long, long> toServerTime)
        {
            if(period == null)
            {
                return new TaggingSessionService.rpcPeriod();
            }

            var rpcPeriod = new TaggingSessionService.rpcPeriod()
            {
                Id = new TaggingSessionService.rpcPeriodId()
                {
                    Id = period.PeriodId.Id,
                    ParentGameId = period.PeriodId.ParentGameId
                },
                Metadata = DataConversion.ToGrpc(period.Metadata),
                CueIn = toServerTime(period.CueIn),
                CueOut = toServerTime(period.CueOut)
            };

            return rpcPeriod;
        }

        /// <summary>
        /// Unlike FromGrpc(rpcPeriodId), the id is copied without the Invalid check, so the
        /// resulting PeriodId is never null. Period.ToString depends on that because it
        /// dereferences PeriodId. rpcPeriod.Id must be present.
        /// </summary>
        internal static IPeriod FromGrpc(TaggingSessionService.rpcPeriod rpcPeriod, Func<long, long> toLocalTime)
        {
            if (rpcPeriod == null)
            {
                return null;
            }

            var period = new Period
            {
                PeriodId = new PeriodId()
                {
                    Id = rpcPeriod.Id.Id,
                    ParentGameId = rpcPeriod.Id.ParentGameId
                },
                Metadata = DataConversion.FromGrpc(rpcPeriod.Metadata),
                CueIn = toLocalTime(rpcPeriod.CueIn),
                CueOut = toLocalTime(rpcPeriod.CueOut)
            };

            return period;
        }

        /// <summary>
        /// There is no null guard on game. Each period uses the same toServerTime delegate, and a
        /// null entry in Periods becomes an empty rpcPeriod through that overload's null branch.
        /// </summary>
        internal static TaggingSessionService.rpcGame ToGrpc(IGame game, Func<long, long> toServerTime)
        {
            var rpcGame = new TaggingSessionService.rpcGame()
            {
                Id = game.Id,
                Metadata = DataConversion.ToGrpc(game.Metadata),
                CueIn = toServerTime(game.CueIn),
                CueOut = toServerTime(game.CueOut)
            };

            if (game.Periods != null && game.Periods.Count > 0)
            {
                foreach (var period in game.Periods)
                {
                    rpcGame.Periods.Add(DataConversion.ToGrpc(period, toServerTime));
                }
            }

            return rpcGame;
        }

        /// <summary>
        /// Metadata comes back null when the message has none. Periods stays null unless the
        /// message has at least one, so callers must check it before iterating.
        /// </summary>
        internal static IGame FromGrpc(TaggingSessionService.rpcGame rpcGame, Func<long, long> toLocalTime)
        {
            var game = new Game
            {
                Id = rpcGame.Id,
                Metadata = DataConversion.FromGrpc(rpcGame.Metadata),
                CueIn = toLocalTime(rpcGame.CueIn),
                CueOut = toLocalTime(rpcGame.CueOut)
            };
            
            if (rpcGame.Periods != null && rpcGame.Periods.Count > 0)
            {
                game.Periods = new List<IPeriod>();
                foreach (var rpcPeriod in rpcGame.Periods)
                {
                    game.Periods.Add(DataConversion.FromGrpc(rpcPeriod, toLocalTime));
                }
            }

            return game;
        }

        /// <summary>
        /// Only CountDown maps to CountDown; every other value, including undefined ones, becomes
        /// CountUp.
        /// </summary>
        internal static TaggingSessionService.rpcGameTimeType ToGrpc(GameTimeType gameTimeType)
        {
            if (gameTimeType == GameTimeType.CountDown)
            {
                return TaggingSessionService.rpcGameTimeType.CountDown;
            }
            return TaggingSessionService.rpcGameTimeType.CountUp;
        }
        /// <summary>
        /// The reverse mapping works the same way: anything that is not CountDown is read as
        /// CountUp.
        /// </summary>
        internal static GameTimeType FromGrpc(TaggingSessionService.rpcGameTimeType rpcgameTimeType)
        {
            if (rpcgameTimeType == TaggingSessionService.rpcGameTimeType.CountDown)
            {
                return GameTimeType.CountDown;
            }
            return GameTimeType.CountUp;
        }

        /// <summary>
        /// Unmatched values fall back to Started rather than throwing.
        /// </summary>
        internal static TaggingSessionService.rpcGameTimeState ToGrpc(GameTimeState gameTimeState)
        {
            switch (gameTimeState)
            {
                case GameTimeState.Started: return TaggingSessionService.rpcGameTimeState.Started;
                case GameTimeState.Paused: return TaggingSessionService.rpcGameTimeState.Paused;
                case GameTimeState.Resumed: return TaggingSessionService.rpcGameTimeState.Resumed;
                case GameTimeState.Stopped: return TaggingSessionService.rpcGameTimeState.Stopped;
            }
            return TaggingSessionService.rpcGameTimeState.Started;
        }
        /// <summary>
        /// Any value not handled by the four checks, such as a newer wire value, is read as
        /// Started.
        /// </summary>
        internal static GameTimeState FromGrpc(TaggingSessionService.rpcGameTimeState rpcgameTimeState)
        {
            if (rpcgameTimeState == TaggingSessionService.rpcGameTimeState.Started)
            {
                return GameTimeState.Started;
            }
            if (rpcgameTimeState == TaggingSessionService.rpcGameTimeState.Paused)
            {
                return GameTimeState.Paused;
            }
            if (rpcgameTimeState == TaggingSessionService.rpcGameTimeState.Resumed)
            {
                return GameTimeState.Resumed;
            }
            if (rpcgameTimeState == TaggingSessionService.rpcGameTimeState.Stopped)
            {
                return GameTimeState.Stopped;
            }
            return GameTimeState.Started;
        }

        /// <summary>
        /// Only the wall-clock Time is converted; GameTime is passed through as is. The message
        /// constructor takes Time first and GameTime second.
        /// </summary>
        internal static TaggingSessionService.rpcGameTimePoint ToGrpc(IGameTimePoint gameTimePoint, Func<long, long> toServerTime)
        {
            return new TaggingSessionService.rpcGameTimePoint(toServerTime(gameTimePoint.Time), gameTimePoint.GameTime);

        }
        internal static IGameTimePoint FromGrpc(TaggingSessionService.rpcGameTimePoint rpcgameTimePoint, Func<long, long> toLocalTime)
        {
            return new GameTimePoint(toLocalTime(rpcgameTimePoint.Time), rpcgameTimePoint.GameTime);
        }

        /// <summary>
        /// Type and State are mapped through the enum overloads above, and Frequency and Id are
        /// copied as they are.
        /// </summary>
        internal static TaggingSessionService.rpcGameTime ToGrpc(IGameTime gameTime, Func<long, long> toServerTime)
        {
            var rpcGameTime = new TaggingSessionService.rpcGameTime()
            {
                Id = gameTime.Id,
                Type = DataConversion.ToGrpc(gameTime.Type),
                Frequency = gameTime.Frequency,
                State = DataConversion.ToGrpc(gameTime.State),
            };
            // A null point list gives a message with no points rather than an exception.
            if (gameTime.GameTimePoints == null)
            {
                return rpcGameTime;
            }

            // Points are appended in list order, so their sequence is kept on the wire.
            foreach (var gameTimePoint in gameTime.GameTimePoints)
            {
                rpcGameTime.GameTimePoints.Add(DataConversion.ToGrpc(gameTimePoint, toServerTime));
            }

            return rpcGameTime;
        }

        internal static IGameTime FromGrpc(TaggingSessionService.rpcGameTime rpcgameTime, Func<long, long> toLocalTime)
        {
            // The GameTime constructor already allocates an empty GameTimePoints list, so the
            // points below are appended to it. Unlike Game.Periods, the result's list is never
            // null.
            var gameTime = new GameTime
            {
                Id = rpcgameTime.Id,
                Type = DataConversion.FromGrpc(rpcgameTime.Type),
                Frequency = rpcgameTime.Frequency,
                State = DataConversion.FromGrpc(rpcgameTime.State),
            };
            if (rpcgameTime.GameTimePoints == null)
            {
                return gameTime;
            }

            foreach ( var rpcgameTimePoint in rpcgameTime.GameTimePoints)
            {
                gameTime.GameTimePoints.Add(DataConversion.FromGrpc(rpcgameTimePoint, toLocalTime));
            }

            return gameTime;
        }

        /// <summary>
        /// Any value not listed is sent as ActivityUnknown.
        /// </summary>
        internal static TaggingSessionService.rpcActivityReport ToGrpc(ActivityReport activity)
        {
            switch (activity)
            {
                case ActivityReport.None: return TaggingSessionService.rpcActivityReport.None;
                case ActivityReport.Listening: return TaggingSessionService.rpcActivityReport.Listening;
                case ActivityReport.Watching: return TaggingSessionService.rpcActivityReport.Watching;
                case ActivityReport.Recording: return TaggingSessionService.rpcActivityReport.Recording;

            }
            return TaggingSessionService.rpcActivityReport.ActivityUnknown;
        }
        /// <summary>
        /// ActivityUnknown and any other unlisted wire value map to None. A report that was sent as
        /// unknown therefore comes back as None.
        /// </summary>
        internal static ActivityReport FromGrpc(TaggingSessionService.rpcActivityReport rpcActivity)
        {
            switch (rpcActivity)
            {
                case TaggingSessionService.rpcActivityReport.None: return ActivityReport.None;
                case TaggingSessionService.rpcActivityReport.Listening: return ActivityReport.Listening;
                case TaggingSessionService.rpcActivityReport.Watching: return ActivityReport.Watching;
                case TaggingSessionService.rpcActivityReport.Recording: return ActivityReport.Recording;
            }
            return ActivityReport.None;
        }
    }
}
