/*
 * Holds build version, web id and protocol number, each -1 until set. The JSON constructor starts
 * from those defaults and overwrites only the keys the node contains.
 */
using FenneMex.Utils;

namespace FenneMex.Models
{
	public class SchoolInfo
	{
		public int BuildVersion { get; set; }

		public int IdWeb { get; set; }
		public int Protocollo { get; set; }

		public SchoolInfo()
		{
			BuildVersion = -1;
			IdWeb = -1;
			Protocollo = -1;
		}

		public SchoolInfo(int buildVersion, int idWeb, int protocollo)
		{
			BuildVersion = buildVersion;
			IdWeb = idWeb;
			Protocollo = protocollo;
		}

		public SchoolInfo(ParserJson json) : this()
		{
			BuildSchoolInfoFromJson(json);
		}

		/// <summary>
		/// A null or missing node leaves all three at -1. Values that are present are cast to int.
		/// </summary>
		private void BuildSchoolInfoFromJson(ParserJson json)
		{
			if (json != null && json.Exists())
			{
				if (json.ChildExist("build"))
				{
					BuildVersion = (int)json.GetIntValue("build");
				}

				if (json.ChildExist("id_web"))
				{
					IdWeb = (int)json.GetIntValue("id_web");
				}

				if (json.ChildExist("protocollo"))
				{
					Protocollo = (int)json.GetIntValue("protocollo");
				}
			}
		}
	}
}
