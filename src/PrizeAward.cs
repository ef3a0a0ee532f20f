/*
 * Keeps a queue of tournament prize awards, saved in SPPrefs as one JSON string under
 * "PrizeAwardList". The string is read on the first enable and written only on application quit.
 * Both load and Push drop an award whose tournamentId is already queued and turn the title
 * notification on. Pop hands out awards oldest first, sets CurrentPrize, and turns the
 * notification off when the queue empties.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

public class PrizeAward:MonoBehaviour
{
    public static PrizeAward instance=null;
    void Awake()
    {
        instance = this;
    }
    void OnApplicationQuit()
    {
	Save();
    }
    void OnEnable()
    {
        Load();
    }
    
    List<AwardPrize> list;
    bool  isInitiated = false;	
    string key = "PrizeAwardList";
    void Load()
    {
	 // Loads only once, on the first enable (LoadUI enables this once the title page exists, which
	 // Push needs for the badge), even if enabled again.
	 if (isInitiated)
	 {
	     return;
	 }
	 isInitiated = true;
	

	if (SPPrefs.HasKey(key))
	{
		string  strList = SPPrefs.GetString(key);
		if (!string.IsNullOrEmpty(strList))
		{
			DecodeList(strList);
		}
	}
    }

    void Save()
    {
	// An empty or never-created list removes the key instead of writing an empty array.
	if (list == null||list.Count<=0)
	{
		SPPrefs.DeleteKey(key);
		return;
	}
	SPPrefs.SetString(key, EncodeList(list));
    }

   string  toString(AwardPrize p)
   {
      // For rank 3, score 1200, amount 50, reward type 1, id "t9", state 0 this gives
      // {"r":3,"sc":1200,"pr":50,"prt":"1","lb":"t9","st":0}. prt and lb are quoted, and the
      // parsers read every field through ToString, so both forms parse.
      return "{\"r\":"+ p.rank +",\"sc\":"+p.score+",\"pr\":"+p.awardAmount+",\"prt\":\""+(int)(p.rewardType)+"\",\"lb\":\""+p.tournamentId+"\""+",\"st\":"+p.state+"}";
   }

	string EncodeList(List<AwardPrize> prizes)
	{
		string s = "{\"tp\":[";
		foreach (AwardPrize p in prizes)
		{
		   s+=toString(p)+",";
		}
		// Save calls this only with a non-empty list, so the last character is always the trailing
		// comma being stripped.
		s=s.Remove(s.Length-1);
		s+="]}";

		return s;
	}

	  void DecodeList(string jsonlist)
	 {
		 // The list is rebuilt from scratch, and each entry goes through Push, so duplicate
		 // tournament ids in the stored string are dropped.
		 list=new List<AwardPrize>();
		//You must parse object by object 
		Dictionary<string, object> dict = Json.decode(jsonlist) as Dictionary<string, object>;
		List<object>  entries = dict["tp"] as List<object>;
		foreach (object o in entries)
		{
			Push(o as Dictionary<string, object>) ;
		}
		
	}

	 AwardPrize  DecodePrize(string szPrize)
	 {
		  AwardPrize ap;
		 ap=new AwardPrize();	 
		//You must parse object by object 
		Dictionary<string, object> dict = Json.decode(szPrize) as Dictionary<string, object>;
		ap.rank =int.Parse( dict["r"].ToString());
		ap.score =int.Parse( dict["sc"].ToString());
		ap.awardAmount =int.Parse( dict["pr"].ToString());
		ap.rewardType =(CurrencyType)( int.Parse(dict["prt"].ToString()));
		ap.tournamentId =dict["lb"].ToString();
		ap.state =int.Parse( dict["st"].ToString());
		return ap;
	 }
	    
	    public void Push(AwardPrize p)
	    {
	        if (list==null)
	        {
	            list = new List<AwardPrize>();
	        }
	        
            //if this is an existing award, skip it
	        foreach (AwardPrize p1 in list)
	        {
                    // The first award with a given tournamentId wins, and later ones are ignored
                    // without turning on the notification.
                    if (p1.tournamentId.Equals(p.tournamentId))
                    {
                        return;
                    }                
	        }

            //not existing, create a new one
            list.Add(p);
            UIPanelTitleSwitch.SetTitleNotification(true);
	    }
	    
		void Push(Dictionary<string, object> dict)
		{
			AwardPrize ap;
			ap = new AwardPrize();
			
			ap.rank =int.Parse( dict["r"].ToString());
			ap.score =int.Parse( dict["sc"].ToString());
			ap.awardAmount =int.Parse( dict["pr"].ToString());
			ap.rewardType =(CurrencyType)( int.Parse(dict["prt"].ToString()));
			ap.tournamentId =dict["lb"].ToString();
			ap.state =int.Parse( dict["st"].ToString());
			
			
			if (list==null)
	        {
	            list = new List<AwardPrize>();
	        }             
            //if this is an existing award, skip it
	        foreach (AwardPrize p in list)
	        {
                    if (p.tournamentId.Equals(ap.tournamentId))
                    {
                        return;
                    }   
	        }
            //not existing, create a new one
            list.Add(ap);
            UIPanelTitleSwitch.SetTitleNotification(true);
		}
	    
	    public AwardPrize Pop()
	    {
			// Logs each queued award's rank and amount before removing anything.
			string s=String.Empty.PadLeft(12)+"--->";
             for (int i = 0; list != null && i < list.Count; i++)
             {
                s+=list[i].rank.ToString().PadLeft(3)+"\t"+ list[i].awardAmount.ToString().PadLeft(5)+"\n";
             }
             Logger.log(s);
            AwardPrize ret = new AwardPrize();
	        // With nothing queued, a freshly constructed AwardPrize comes back and CurrentPrize
	        // keeps its earlier value.
	        if (list == null||list.Count<=0)
	        {
	            //this is an empty PrizeAward
	            return ret;
	        }
            // Removes the oldest award and records it in CurrentPrize.
            ret = list[0];
            CurrentPrize=ret;
            list.RemoveAt(0);
            if (list.Count <= 0)
            {
                UIPanelTitleSwitch.SetTitleNotification(false);
            }
	        return ret;
	    }
		
		public static AwardPrize CurrentPrize=default(AwardPrize);
		public static bool hasPrize=false;

		public void CollectPrize()
		{

			// Shows the waiting panel on the prize page before the collect request goes out.
			UICommon.instance.g_arrayPages[(int)pices.PRIZE].transform.FindChild("Panel/PanelBody/PanelWaiting").gameObject.SetActive(true);
			NetworkManager.instance.CollectPrize();            
		}

}
