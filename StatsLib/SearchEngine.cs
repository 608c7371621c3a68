/*
 * Turns a user-agent string into a numeric search-engine id, alongside a table of engines keyed by
 * the same ids. getSEId lowercases the agent and tests substrings in a fixed order. It returns the
 * id of the first match, or 5, whose entry in List has an empty footprint.
 */
using System;
using System.Collections;

namespace StatsLib {
	public class SearchEngine {
		private string name;
		private string footprint;
		private string image;

		public SearchEngine(string name, string footprint, string image) {
			this.name=name;
			this.footprint=footprint;
			this.image=image;
		}

		public string Name {
			get { return name; }
		}

		public string FootPrint {
			get { return footprint; }
		}
		
		public string Image {
			get { return image; }
		}
	}

	public class SearchEngines {
		/// <summary>
		/// A new table is built on each read. Adding an engine needs both a key here and a matching
		/// branch in getSEId.
		/// </summary>
		public static Hashtable List {
			get {
				Hashtable hashtable = new Hashtable();
				hashtable.Add(1,new SearchEngine("Google","google",""));
				hashtable.Add(2,new SearchEngine("Yahoo","yahoo",""));
				hashtable.Add(3,new SearchEngine("Lycos","lycos",""));
				hashtable.Add(4,new SearchEngine("Sensis","sensis",""));
				hashtable.Add(5,new SearchEngine("Other","",""));
				hashtable.Add(6,new SearchEngine("Windows Live Search","msnbot",""));
				hashtable.Add(7,new SearchEngine("Excite","xcite",""));
				hashtable.Add(8,new SearchEngine("Dog Pile","dogp",""));
				hashtable.Add(9,new SearchEngine("Ask.Com","ask",""));

				return hashtable;
			}
		}

		public static int getSEId(string user_agent) {
			user_agent = user_agent.ToLower();
			int id = 5;

			// Tests are substring checks, so "googlebot/2.1" yields 1. The short "ask" is tried
			// last, after every other footprint.
			if(user_agent.IndexOf("google")>-1) { id = 1; }
			else if(user_agent.IndexOf("yahoo")>-1) { id = 2; }
			else if(user_agent.IndexOf("lycos")>-1) { id = 3; }
			else if(user_agent.IndexOf("sensis")>-1) { id = 4; }
			else if(user_agent.IndexOf("msnbot")>-1) { id = 6; }
			else if(user_agent.IndexOf("xcite")>-1) { id = 7; }
			else if(user_agent.IndexOf("dogp")>-1) { id = 8; }
			else if(user_agent.IndexOf("ask")>-1) { id = 9; }

			return id;
		}
	}
}
