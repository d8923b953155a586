/*
 * Shows a news feed in a scrollable modal window, or opens the news page in the browser when there
 * are no feed entries. Awake builds a fixed pool of ten feed rows and hides them. The first Show
 * that finds feed data fills the rows from the shared feed data, and later calls reuse them. Show
 * and Hide each pair blocker calls with activating or deactivating the window.
 */
using System;
using System.Collections.Generic;
using PellaVex;
using UnityEngine;

public class mnuFeed : CustomWindow
{
	public GameObject btnClose;
	public GameObject btnShare;
	public GameObject btnMoreApps;
	public GameObject btnTwitter;
	public GameObject btnFAQ;
	public GameObject pfbFeedItem;
	public dfScrollPanel pnlScroll;
	public bool isReady;
	
	public List<FeedItem> feedItems = new List<FeedItem>();
	public static mnuFeed me;
	
	void Awake()
	{
		me = this;
		// Ten rows are made up front, so feed entries past the tenth are never displayed.
		for(int i = 0; i < 10; i++)
		{
			GameObject item = pnlScroll.AddPrefab(me.pfbFeedItem).gameObject;
			feedItems.Add(item.GetComponent<FeedItem>());
		}
		ClearFeedItems();
		gameObject.SetActive(false);
	}
	
	public override void OnTranslate()
	{
		foreach(FeedItem item in feedItems)
		{
			item.Translate();
		}
	}
	
	public static void Show()
	{
		if(NativeAPI.spaceFeed.feedData.Count > 0)
		{
			// Rows are filled only on the first Show that has data; later changes to the feed data
			// are not picked up.
			if(!me.isReady)
			{
				// With 4 entries, rows 0 to 3 are set and rows 4 to 9 stay hidden from Awake.
				for(int i = 0; i < Mathf.Min(NativeAPI.spaceFeed.feedData.Count, me.feedItems.Count); i++)
				{
					FeedItem item = me.feedItems[i];
					item.Set(NativeAPI.spaceFeed.feedData[i]);
				}
				me.isReady = true;
			}
			
			me.gameObject.SetActive(true);
			pnlBlocker.Block();
			
			me.GetComponent<dfPanel>().BringToFront();
		}
		else
		{
			pnlBlocker.Unblock();
			Application.OpenURL(UIManager.urlNews);
		}
	}
	
	public static void Hide()
	{
		pnlBlocker.Unblock();
		me.gameObject.SetActive(false);
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		if(btnClose.Equals(sender.gameObject)) Hide();
		else if(btnShare.Equals(sender.gameObject)) UIManager.ShareApp(me.name, false);
		else if(btnFAQ.Equals(sender.gameObject)) UIManager.GotoFAQ(me.name);
		else if(btnMoreApps.Equals(sender.gameObject)) UIManager.GotoMoreApps(gameObject);
		else if(btnTwitter.Equals(sender.gameObject)) UIManager.GotoTwitter(me.name);
	}
	
	public void ClearFeedItems()
	{
		foreach(FeedItem item in feedItems)
		{
			item.gameObject.SetActive(false);
		}
	}
	
	public void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape closes the feed only while this panel's z-order is above the blocker's.
			if(pnlBlocker.me.GetComponent<dfPanel>().ZOrder < me.GetComponent<dfPanel>().ZOrder)
			{
				Hide();
			}
		}
	}
	
}
