/*
 * Holds a candidate's id, name, tutor, capabilities and phase. The default constructor sets empty
 * strings and an empty SCapabilities, and the JSON constructor then overwrites them from a
 * ParserJson node through BuildCandidateFromJson.
 */
using System;
using System.Linq;
using FenneMex.Utils;

namespace FenneMex.Models
{
	public class SCandidate
	{

        /// <summary>
        /// Stays at the enum's zero value when no node carries a fase key.
        /// </summary>
        public FenneMex.Enum.Enum.EPhase CurrentPhase;


		public string IdCandidate { get; set; }
		public string Name { get; set; }
		public string Tutore { get; set; }
		public SCapabilities Capabilities { get; set; }

		public SCandidate()
		{
			IdCandidate = "";
			Name = "";
			Tutore = string.Empty;
			Capabilities = new SCapabilities();
		}

		public SCandidate(ParserJson json) : this()
		{
			BuildCandidateFromJson(json);
		}

		internal void BuildCandidateFromJson(ParserJson json)
		{
			// A null or missing node keeps the defaults.
			if (json != null && json.Exists())
			{
                var candidates = json.GetChildren();
                // Each child's first element overwrites the fields, so with several children the
                // last one wins. Keys absent from a child leave the values already set.
                foreach(var currentCandidate in candidates)
                {
                    var first = currentCandidate.First();
                    IdCandidate = first.GetKey();

                    if (first.ChildExist("anagrafica"))
                    {
                        Name = first.GetStringValue("anagrafica");
                    }

                    if (first.ChildExist("tutore"))
                    {
                        Tutore = first.GetStringValue("tutore");
                    }

                    if (first.ChildExist("capabilities"))
                    {
                        Capabilities = new SCapabilities((int)first.GetIntValue("capabilities"));
                    }

                    if (first.ChildExist("fase"))
                    {
                        CurrentPhase = (FenneMex.Enum.Enum.EPhase)first.GetIntValue("fase");
                    }
                }		
			}
		}
	}
}
