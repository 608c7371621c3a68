/*
 * Classifies a user-agent string into a numeric operating-system id, paired with a table of OS
 * entries under the same ids. getOSId lowercases the agent and checks footprints in a fixed order,
 * where the first match wins. With no match it falls back to 5, whose entry in List has an empty
 * footprint.
 */
using System;
using System.Collections;

namespace StatsLib {
	public class OS {
		private string name;
		private string footprint;
		private string image;

		public OS(string name, string footprint, string image) {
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

	public class OSS {
		/// <summary>
		/// Returns a freshly built table on each access. Its keys must match the ids that getOSId
		/// returns.
		/// </summary>
		public static Hashtable List {
			get {
				Hashtable hashtable = new Hashtable();
				hashtable.Add(1,new OS("Windows XP","windows+nt+5.1",""));
				hashtable.Add(2,new OS("Windows NT","windows+nt+5.0",""));
				hashtable.Add(3,new OS("OS X","os+x",""));
				hashtable.Add(4,new OS("Linux","linux",""));
				hashtable.Add(5,new OS("Other","",""));
				hashtable.Add(6,new OS("Windows 98","windows+98",""));
				hashtable.Add(7,new OS("Windows 95","windows+95",""));
				hashtable.Add(8,new OS("Windows ME","windows+me",""));
				hashtable.Add(9,new OS("Windows 2003","windows+nt+5.2",""));

				return hashtable;
			}
		}

		public static int getOSId(string user_agent) {
			user_agent = user_agent.ToLower();
			int id = 5;

			// For example, "mozilla/5.0 (windows+nt+5.1)" hits the first test and gives 1. A null
			// agent throws at ToLower.
			if(user_agent.IndexOf("windows+nt+5.1")>-1) { id = 1; }
			else if(user_agent.IndexOf("windows+nt+5.0")>-1) { id = 2; }
			else if(user_agent.IndexOf("os+x")>-1) { id = 3; }
			else if(user_agent.IndexOf("linux")>-1) { id = 4; }
			else if(user_agent.IndexOf("windows+98")>-1) { id = 6; }
			else if(user_agent.IndexOf("windows+95")>-1) { id = 7; }
			else if(user_agent.IndexOf("windows+me")>-1) { id = 8; }
			else if(user_agent.IndexOf("windows+nt+5.2")>-1) { id = 9; }

			return id;
		}
	}
}
