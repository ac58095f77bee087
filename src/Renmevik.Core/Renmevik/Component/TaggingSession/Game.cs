/*
 * Holds the plain data classes behind the tagging-session interfaces: period ids, metadata, games
 * and their periods. The FromGrpc converters fill them in. Game and Period expose only internal
 * setters, so they can be changed only from within this assembly. Each class's ToString builds
 * multi-line diagnostic text, and Game's text nests the text of its metadata and of each period.
 * Keywords and Periods can be null, and the ToString methods check for that.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
    public class PeriodId : IPeriodId
    {
        public string Id { get; set; }
        public string ParentGameId { get; set; }
    }

    public class Metadata : IMetadata
    {
        public string Label { get; set; }
        public string Description { get; set; }
        public List<List<string>> Keywords { get; set; }

        /// <summary>
        /// Each inner keyword list goes on its own line, and every keyword is followed by a colon.
        /// For example, [["a","b"],["c"]] gives "a:b:\nc:\n" after the label and description lines.
        /// </summary>
        public override string ToString()
        {
            var res = string.Format("Label: {0}\nDescription: {1}\n", Label, Description);

            if(Keywords != null)
            {
                foreach (var keywords in Keywords)
                {
                    foreach (var keyword in keywords)
                    {
                        res += string.Format("{0}:", keyword);
                    }
                    res += "\n";
                }
            }
            return res;
        }
    }

    internal class Game : IGame
    {
        public string Id { get; internal set; }
        public IMetadata Metadata { get; internal set; }
        public long CueIn { get; internal set; }
        public long CueOut { get; internal set; }

        public List<IPeriod> Periods { get; internal set; }

        public override string ToString()
        {
            var res = String.Format("== Game ==\n Id:{0}\n Range: {1} --> {2}\n", Id, CueIn, CueOut);

            if(Metadata!=null)
            {
                res += "Metadata:\n";
                res += Metadata.ToString();
            }
            if(Periods != null)
            {
                res += "Periods:\n";
                foreach(var period in Periods)
                {
                    // A null period contributes nothing, because null?.ToString() is null and
                    // concatenating null adds no text.
                    res += period?.ToString();
                }
            }

            return res;
        }
    }
    internal class Period : IPeriod
    {
        public IPeriodId PeriodId { get; internal set; }
        public IMetadata Metadata { get; internal set; }
        public long CueIn { get; internal set; }
        public long CueOut { get; internal set; }

        public override string ToString()
        {
            // PeriodId must be non-null here, or this throws. FromGrpc(rpcPeriod) always sets it.
            var res = String.Format("== Period ==\nId:{0} in {1}\nRange: {2} --> {3}\n",
                PeriodId.Id, PeriodId.ParentGameId, CueIn, CueOut);

            if (Metadata != null)
            {
                res += "Metadata:\n";
                res += Metadata.ToString();
            }
            return res;
        }
    }

}
