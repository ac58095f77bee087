/*
 * Models a game clock as an ordered list of points, each pairing a local timestamp with a
 * game-clock value, together with the clock's id, counting type, frequency and current state. The
 * constructor creates the point list, so converters can append to it right away.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
    class GameTimePoint : IGameTimePoint
    {
        internal GameTimePoint(long time, long gameTime)
        {
            Time = time;
            GameTime = gameTime;
        }
        public long Time { get; internal set; }
        public long GameTime { get; internal set; }

        public override string ToString()
        {
            // For example, Time 1000 and GameTime 5 are printed as "1000:5".
            return string.Format("{0}:{1}", Time, GameTime);
        }

    }

    class GameTime : IGameTime
    {
        internal GameTime()
        {
            // Starting with an empty list lets FromGrpc(rpcGameTime) add points without creating
            // the list first.
            GameTimePoints = new List<IGameTimePoint>();
        }

        public string Id { get; internal set; }
        public GameTimeType Type { get; internal set; }
        public List<IGameTimePoint> GameTimePoints { get; internal set; }
        public long Frequency { get; internal set; }
        public GameTimeState State { get; internal set; }

        public override string ToString()
        {
            var res = String.Format("=== Game Time ===\n Id: {0}\n Type:{1}\n Frequency:{2}\n State:{3}\n", Id, Type, Frequency, State);

            res += String.Format(" Time points:\n");
            // The list can still be replaced with null through the internal setter, so it is
            // checked before the loop.
            if(GameTimePoints != null)
            {
                foreach(var gameTimePoint in GameTimePoints)
                {
                    res += string.Format(" {0}\n", gameTimePoint.ToString());
                }
            }

            return res;
        }
    }
}
