// Stand-in for the GSM more-apps page plugin (outside library): no apps unless a test adds one.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace GSM.MoreAppsPage
{
	public static class MoreAppHandler
	{
		public class AppItem
		{
			public string Id;
			public UnityAction Action;
		}

		public class MoreAppsDescriptor
		{
			public bool Enable;
			public List<AppItem> Items = new List<AppItem>();
			public int AppsCount { get { return Items.Count; } }
		}

		public static bool updatesChecked;
		public static MoreAppsDescriptor currentDesc = new MoreAppsDescriptor();

		// For tests: lists one app, as a fetched descriptor would.
		public static void AddApp(string id, UnityAction action)
		{
			currentDesc.Items.Add(new AppItem { Id = id, Action = action });
			currentDesc.Enable = true;
			updatesChecked = true;
		}

		public static UnityAction getBtnAction(string id)
		{
			foreach (AppItem item in currentDesc.Items)
				if (item.Id == id && item.Action != null)
					return item.Action;
			return () => { };
		}
	}

	public static class Utils
	{
		public static Texture2D GetTex2dIcon(int index) { return new Texture2D(1, 1); }
		public static Texture2D GetBanner(int index) { return new Texture2D(1, 1); }
	}
}
