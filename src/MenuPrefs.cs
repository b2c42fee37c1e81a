/*
 * Stores game progress and settings in PlayerPrefs under string keys built from lowercase world
 * names and level numbers. Diamonds are kept as three 0/1 ints per level, keyed like "plains3_0",
 * level unlocks as "plains_3_unlocked" and world unlocks as "plains_unlocked", with 12 levels per
 * world. Many getters write a default of 0 when their key is missing. TotalDiamonds is a stored
 * value that only changes when SetTotalDiamonds recomputes it. Some methods call PlayerPrefs.Save
 * right away while others leave the write to a later save.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuPrefs : MonoBehaviour
{    
	/// <summary>
	/// Runs SetDiamonds with all false for levels 0 to 11 of four worlds, which creates any missing
	/// diamond keys as 0 and leaves existing ones unchanged.
	/// </summary>
	public static void SetupPrefs()
	{
		string[] topics = {"plains","desert","ice","fire"};
		for(int i = 0; i < topics.Length; i++)
		{
			for(int j = 0; j < 12; j++)
			{
				SetDiamonds(topics[i],j,false,false,false);
			}
		}	
	}
	
	
	/// <summary>
	/// Negative amounts are ignored; with no stored count the amount becomes the count. Save is not
	/// called here.
	/// </summary>
	public static void AddCoins(int _coinAmount)
	{
		if(_coinAmount < 0)
			return;
		if(!PlayerPrefs.HasKey("CoinCount"))
		{
			PlayerPrefs.SetInt("CoinCount", _coinAmount);
			return;
		}
		int coinCount = PlayerPrefs.GetInt("CoinCount");
		coinCount += _coinAmount;
		PlayerPrefs.SetInt("CoinCount", coinCount);
	}	
	
	/// <summary>
	/// A diamond can be set but never cleared: a key already at 1 stays 1, so calling with (plains,
	/// 3, true, false, false) after (plains, 3, false, true, false) leaves plains3_0 and plains3_1
	/// both at 1.
	/// </summary>
	public static void SetDiamonds(string _world, int _level, bool _diamond1, bool _diamond2, bool _diamond3)
	{
		if(string.IsNullOrEmpty(_world))
			return;
		string levelName = _world + _level.ToString();
		
		bool[] diamonds = {_diamond1,_diamond2,_diamond3};
		
		
		// Lowercasing matches the getters, so any casing of the world name reaches the same keys.
		levelName = levelName.ToLower();
		for(int i = 0; i < diamonds.Length; i++)
		{		
			string keyName = levelName + "_" + i.ToString();
			int boolInt = diamonds[i] ? 1 : 0;
			if(!PlayerPrefs.HasKey(keyName))
			{	
				PlayerPrefs.SetInt(keyName,boolInt); 
				continue;
			}
	
			if(PlayerPrefs.GetInt(keyName) == 0) // if false
				PlayerPrefs.SetInt(keyName,boolInt);
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sums the stored 0/1 values, giving 0 to 3; missing keys count as 0.
	/// </summary>
	public static int GetLevelDiamondCount(string _world, int _level)
	{
		int diamonds = 0;
		for(int i = 0; i < 3; i++)
		{			
			string keyName = _world + _level.ToString() + "_" + i.ToString();
			keyName = keyName.ToLower();		
			if(PlayerPrefs.HasKey(keyName))
				diamonds += PlayerPrefs.GetInt(keyName);
		}
		return diamonds;
	}
	
	/// <summary>
	/// Returns all false for null, empty or negative input; a stored value counts only if it is
	/// exactly 1.
	/// </summary>
	public static bool[] GetLevelDiamonds(string _world, int _level)
	{
		bool[] diamonds = new bool[3];
		if(string.IsNullOrEmpty(_world) || _level < 0)
			return diamonds;
		string levelName = _world + _level.ToString();
		levelName = levelName.ToLower();

		for(int i = 0; i < diamonds.Length; i++)
		{			
			string keyName = levelName + "_" + i.ToString();
			if(PlayerPrefs.HasKey(keyName))
				diamonds[i] = PlayerPrefs.GetInt(keyName) == 1;
		}
		
		return diamonds;
	}
	
	/// <summary>
	/// Sums diamonds over levels 0 to 11, giving 0 to 36 per world.
	/// </summary>
	public static int GetWorldDiamonds(string _world)
	{
		int i = 0;
		int j = 0;
		int totalWorldDiamonds = 0;		
		for(i = 0; i < 12; i++) // 12 levels
		{			
			for(j = 0; j < 3; j++) // 3 diamonds per level
			{
				string keyName = _world + i.ToString() + "_" + j.ToString();
				keyName = keyName.ToLower();
				if(PlayerPrefs.HasKey(keyName))
					totalWorldDiamonds += PlayerPrefs.GetInt(keyName);
			}
		}
		return totalWorldDiamonds;
	}
	
	/// <summary>
	/// Recomputes and saves TotalDiamonds from the four worlds, at most 144; GetTotalDiamonds only
	/// returns this stored value.
	/// </summary>
	public static void SetTotalDiamonds()
	{
		int totalDiamonds = 0;
		string[] worldNames = {"plains","ice","desert","fire"};
		for(int i = 0; i < worldNames.Length; i++)
		{
			totalDiamonds += GetWorldDiamonds(worldNames[i]);
		}		
		PlayerPrefs.SetInt("TotalDiamonds",totalDiamonds);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Writes 0 when the key is missing but does not save it.
	/// </summary>
	public static int GetTotalDiamonds()
	{
		if(PlayerPrefs.HasKey("TotalDiamonds"))
		{
			return PlayerPrefs.GetInt("TotalDiamonds");
			
		}
		PlayerPrefs.SetInt("TotalDiamonds",0);
		return 0;		
	}
	
	public static void SetWorldUnlock(string _world)
	{
		if(string.IsNullOrEmpty(_world))
			return;
		string keyName = _world.ToLower() + "_" + "unlocked";
		PlayerPrefs.SetInt(keyName, 1); // unlocked
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// A missing key is created as locked and saved, so the first read returns false.
	/// </summary>
	public static bool GetWorldUnlock(string _world)
	{
		if(string.IsNullOrEmpty(_world))
			return false;
		int unlocked = 0;
		string keyName = _world.ToLower() + "_" + "unlocked";
		if(PlayerPrefs.HasKey(keyName))
		{
			unlocked = PlayerPrefs.GetInt(keyName);
		}
		else
		{
			PlayerPrefs.SetInt(keyName, 0); // locked
			PlayerPrefs.Save();
		}
		
		return unlocked != 0; 
	}
	
	/// <summary>
	/// Counts unlocked levels over four worlds, 0 to 48; calling it also creates any missing unlock
	/// keys.
	/// </summary>
	public static int GetStarCount()
	{
		int count = 0;
		List<bool[]> levelUnlocks = new List<bool[]>();
		levelUnlocks.Add(GetLevelsUnlock("plains"));
		levelUnlocks.Add(GetLevelsUnlock("desert"));
		levelUnlocks.Add(GetLevelsUnlock("ice"));
		levelUnlocks.Add(GetLevelsUnlock("fire"));
		
		foreach(bool[] b in levelUnlocks)
		{
			for(int i = 0; i < b.Length; i++)
			{
				if(b[i])
					count++;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// Negative counts are ignored; the write is not saved here.
	/// </summary>
	public static void SetPreviousStarCount(int _starCount)
	{
		if(_starCount < 0)
			return;
		
		PlayerPrefs.SetInt("previous_stars",_starCount);
	}
		
	public static int GetPreviousStarCount()
	{
		if(!PlayerPrefs.HasKey("previous_stars"))
		{
			SetPreviousStarCount(0);
		}
		
		return PlayerPrefs.GetInt("previous_stars");
	}
	
	/// <summary>
	/// Returns 12 flags, or an empty array for a null or empty name; missing keys are written as 0
	/// and saved once after the loop.
	/// </summary>
	public static bool[] GetLevelsUnlock(string _world)
	{
		if(string.IsNullOrEmpty(_world))
			return new bool[0];
		bool changed = false;
		bool[] levelUnlocks = new bool[12];
		string topic = _world.ToLower();
		for(int i = 0; i < levelUnlocks.Length; i++)
		{
			levelUnlocks[i] = false;
			string keyName = topic + "_" + i.ToString() + "_" + "unlocked";
			if(PlayerPrefs.HasKey(keyName))
			{
				levelUnlocks[i] = PlayerPrefs.GetInt(keyName) != 0;
			}
			else
			{
				PlayerPrefs.SetInt(keyName, 0);
				changed = true;
			}
		}
		
		if(changed)
			PlayerPrefs.Save();
		
		return levelUnlocks;
	}
	
	/// <summary>
	/// Levels outside 0 to 11 are ignored; the write is not saved here.
	/// </summary>
	public static void SetLevelUnlock(string _world, int _level)
	{
		if(string.IsNullOrEmpty(_world) || _level < 0 || _level >= 12)
			return;
		string levelName = _world.ToLower() + "_" + _level.ToString() + "_" + "unlocked";
		PlayerPrefs.SetInt(levelName, 1);
	}
	
	
	// powersaver : 60 FPS (saver: 0)
	public static bool TogglePowerSaver()
	{
		if(!PlayerPrefs.HasKey("powersaver"))
		{
			PlayerPrefs.SetInt("powersaver", 0); // 60 fps
		}
		
		bool isPowerSaver;
		
		// The stored "powerprefs" value is flipped between 0 and 1; since GetInt returns 0 for a
		// missing key, the first toggle switches to power saver and returns true.
		if(PlayerPrefs.GetInt("powerprefs") == 0) // high frame rate, toggle to power saver
		{
			isPowerSaver = true;
			PlayerPrefs.SetInt("powerprefs", 1);
		}
		else // power saver, toggle to high frame rate
		{
			isPowerSaver = false;
			PlayerPrefs.SetInt("powerprefs", 0);
		}
		
		SetPowerSaver();
		return isPowerSaver;		
	}

	/// <summary>
	/// Applies the stored "powerprefs" choice: 0 or missing gives a 60 frame target, any other
	/// value 30.
	/// </summary>
	public static void SetPowerSaver()
	{		
		if(!PlayerPrefs.HasKey("powersaver"))
		{
			PlayerPrefs.SetInt("powersaver", 0); // 60 fps
		}
		if(PlayerPrefs.GetInt("powerprefs") == 0) // set to 60FPS 
		{
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 30;
		}
	}
	
	
	// cooldown for trigger happy users of in-app rating
	public static void SetRating()
	{
		PlayerPrefs.SetInt("rating",1);
		PlayerPrefs.Save();		
	}	
	/// <summary>
	/// Creates and saves the key as 0 when missing, so this reads false until SetRating runs.
	/// </summary>
	public static bool GetRating()
	{
		if(!PlayerPrefs.HasKey("rating"))
		{
			PlayerPrefs.SetInt("rating",0);
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetInt("rating") == 1;
	}
	
	
	// trigger happy users of in-app rating: 2
	public static void SetAppOpenCount()
	{
		// Adds one to the stored count without calling Save; the getter creates the key at 0
		// first.
		int openCount = GetAppOpenCount();
		openCount += 1;
		PlayerPrefs.SetInt("opencount",openCount);		
	}	
	
	public static int GetAppOpenCount()
	{
		if(!PlayerPrefs.HasKey("opencount"))
		{
			PlayerPrefs.SetInt("opencount",0);
		}
		return PlayerPrefs.GetInt("opencount");
	}
	
}
