/*
 * Maps a user-agent string to a numeric browser id, and keeps a table of those ids with a display
 * name, a matching footprint and an image. getBrowserId lowercases the agent and tests footprints
 * in a fixed order, where the first hit wins. It returns the key under which List holds the
 * matching Browser, so the two must stay in step.
 */
using System;
using System.Collections;

namespace StatsLib {
	public class Browser {
		private string name;
		private string footprint;
		private string image;

		public Browser(string name, string footprint, string image) {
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

	public class Browsers {
		/// <summary>
		/// Builds a new table on every read, so each caller gets its own table. Key 6 has an empty
		/// footprint and stands for agents that match nothing.
		/// </summary>
		public static Hashtable List {
			get {
				Hashtable hashtable = new Hashtable();
				hashtable.Add(1,new Browser("IE 5","msie+5",""));
				hashtable.Add(2,new Browser("IE 6","msie+6",""));
				hashtable.Add(3,new Browser("Firefox","firefox",""));
				hashtable.Add(4,new Browser("Safari","safari",""));
				hashtable.Add(5,new Browser("Konqueror","konqueror",""));
				hashtable.Add(6,new Browser("Other","",""));
				hashtable.Add(7,new Browser("Netscape","netscape",""));
				hashtable.Add(8,new Browser("IE MAC","msie+;mac_ppc",""));
				hashtable.Add(9,new Browser("Opera","opera",""));
				hashtable.Add(10,new Browser("Acrobat","acrobat",""));

				return hashtable;
			}
		}

		public static int getBrowserId(string user_agent) {
			user_agent = user_agent.ToLower();
			int id = 6;

			// Order decides overlaps: an agent holding both "firefox" and "netscape" yields 3, not
			// 7.
			if(user_agent.IndexOf("msie+5")>-1) { id = 1; }
			else if(user_agent.IndexOf("msie+6")>-1) { id = 2; }
			else if(user_agent.IndexOf("firefox")>-1) { id = 3; }
			else if(user_agent.IndexOf("safari")>-1) { id = 4; }
			else if(user_agent.IndexOf("konqueror")>-1) { id = 5; }
			else if(user_agent.IndexOf("msie+;mac_ppc")>-1) { id = 8; }
			else if(user_agent.IndexOf("netscape")>-1) { id = 7; }
			else if(user_agent.IndexOf("opera")>-1) { id = 9; }
			else if(user_agent.IndexOf("acrobat")>-1) { id = 10; }

			return id;
		}
	}
}
