/*
 * Keeps the player's level ratings per difficulty in memory and on disk, along with the current
 * difficulty, category and selected level. Callers read and write through getState and updateState
 * using a STATE_ code. A STATE_PROGRESS write finds its record by the current difficulty, category
 * and level_selected, so those must be set first. Each write keeps the higher rating, rewrites the
 * whole file and sends a level-complete event. The file path depends on the language, and the file
 * is read once in the constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class ProgressState
{
	/// <summary>
	/// These are the selector codes for getState and updateState; STATE_LEVEL selects the
	/// difficulty, not a level.
	/// </summary>
	public const int STATE_LEVEL = 0;
	public const int STATE_POINTS = 1;
	public const int STATE_SELECTED = 2;
	public const int STATE_PROGRESS = 3;
	public const int STATE_CATEGORY = 4;
	public const int STATE_LOAD = 5;

	private Difficulty difficulty;
	private Category category;
	
	private int current_points;
	/// <summary>
	/// Holds one list per difficulty, each of per-category records whose items are per-level
	/// ratings. All three keys exist from construction.
	/// </summary>
	private Dictionary <Difficulty, List <ProgressModel>> progress;
	
	/// <summary>
	/// This is -1 until a level is selected. _updateProgress casts it to Level, so it must be set
	/// before a rating is recorded.
	/// </summary>
	private int level_selected = -1;
	
	private string progress_file_path;
	
	/// <summary>
	/// One-shot flags: _getLoad returns true once per difficulty, until _updateLoad resets all
	/// three.
	/// </summary>
	private bool loadEasy = true;
	private bool loadMedium = true;
	private bool loadHard = true;
	
	public ProgressState ()
	{
		progress = new Dictionary<Difficulty, List<ProgressModel>>();
		progress[Difficulty.EASY] = new List<ProgressModel>();
		progress[Difficulty.MEDIUM] = new List<ProgressModel>();
		progress[Difficulty.HARD] = new List<ProgressModel>();
		
		// The language component must be available at construction, because the file name includes
		// the language.
		GameLanguageSettings settings = (GameLanguageSettings)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_LANGUAGE);
		progress_file_path = Application.persistentDataPath + "/com.synedex.wordup." + settings.language.ToString().ToLower() + ".progressv2.dat";
		
		// Loading appends to the three lists just created, so calling _loadState a second time
		// would add every record again.
		_loadState();
	}
	
	// ======================================
	//			STATE GET/UPDATER
	// ======================================

	public object getState (int type, object value = null)
	{
		switch(type)
		{
			case STATE_LEVEL: return difficulty;
			case STATE_CATEGORY: return category;
			case STATE_POINTS: return _getProgressValue();
			case STATE_SELECTED: return level_selected;
			// value must be a boxed int level index; a null value throws when unboxed.
			case STATE_PROGRESS: return _getProgress((Level)(int)value);
			case STATE_LOAD: return _getLoad((Difficulty)(int)value);
		}
		
		return null;
	}
	
	public void updateState (int type, object value = null)
	{
		switch(type)
		{
			case STATE_LEVEL: difficulty = (Difficulty)(int)value; break;
			case STATE_CATEGORY: category = (Category)(int)value; break;
			case STATE_SELECTED: level_selected = (int)value; break;
			// value must be a boxed int rating. STATE_POINTS has no setter because points are
			// always summed from ratings.
			case STATE_PROGRESS: _updateProgress((int)value); break;
			case STATE_LOAD: _updateLoad(); break;
		}
	}
	
	private bool _getLoad (Difficulty difficulty)
	{
		bool temp = true;
		// Returns the flag and then clears it, so a second call for the same difficulty gives
		// false; a difficulty not listed here gives true.
		switch(difficulty)
		{
			case Difficulty.EASY: temp = loadEasy; loadEasy = false; break;
			case Difficulty.HARD: temp = loadHard; loadHard = false; break;
			case Difficulty.MEDIUM: temp = loadMedium; loadMedium = false; break;
		}
		return temp;
	}
	
	private void _updateLoad ()
	{
		loadEasy = true;
		loadHard = true;
		loadMedium = true;
	}
	
	private ProgressLevelModel _getProgress (Level level)
	{
		ProgressLevelModel temp = null;


		List<ProgressModel> pm = progress[difficulty];
		// Scans every record for the current category and takes the first item in it whose level
		// matches.
		foreach(ProgressModel ccm in pm)
		{
			if(ccm.id == (int)category)
			{
				foreach(ProgressLevelModel plm in ccm.items)
				{	
					if(plm.level == level)
					{
						temp = plm;
						break;
					}
				}
			}
		}
		return temp;
	}
	
	public int getProgressCount (Category level)
	{
		int temp = 0;
		// A level counts as passed at a rating of 3 or higher.
		int pass = 3;
		
		// The parameter is a category despite its name, and the count uses the current difficulty.
		List<ProgressModel> pm = progress[difficulty];
		foreach(ProgressModel ccm in pm)
		{
			if(ccm.id == (int)level)
			{
				foreach(ProgressLevelModel plm in ccm.items)
				{	
					if(plm.rating >= pass)
					{
						temp ++;
					}
				}
			}
		}
		return temp;
	}
	
	private int _getProgressValue ()
	{
		int totalPoints = 0;
		// Sums ratings over all categories of the current difficulty only; for example, ratings 3,
		// 2 and 1 give 6.
		List<ProgressModel> pm = progress[difficulty];
		foreach(ProgressModel ccm in pm)
		{
			foreach(ProgressLevelModel plm in ccm.items)
			{	
				totalPoints += plm.rating;
			}
		}
		return totalPoints;
	}
	
	private void _updateProgress (int rating)
	{
		// level_selected is stored zero-based, and the analytics call below adds 1.
		ProgressLevelModel plm = _getProgress((Level)level_selected);
		
		if(plm == null)
		{
			ProgressModel ccm = null;
			plm = new ProgressLevelModel();
			plm.level = (Level)level_selected;
			plm.rating = rating;
			
			List<ProgressModel> pm = progress[difficulty];
			foreach(ProgressModel cm in pm)
			{
				if(cm.id == (int)category)
				{
					ccm = cm;
				}
			}
			
			if(ccm == null)
			{
				ccm = new ProgressModel();
				ccm.id = ((int)category);
				ccm.items = new List<ProgressLevelModel>();
				ccm.items.Add(plm);
				progress[difficulty].Add(ccm);
			}
			else
			{
				ccm.items.Add(plm);
			}
		}
		else
		{
			// Only a better rating replaces the stored one, so replaying with a lower score leaves
			// the record unchanged.
			if(rating > plm.rating) 
			{
				plm.rating = rating;
			}
		}
		
		_saveState();
		
		string stringDiff = String.Empty;
		switch(difficulty)
		{
			case Difficulty.EASY: stringDiff = "Newbie"; break;
			case Difficulty.MEDIUM: stringDiff = "Handy"; break;
			case Difficulty.HARD: stringDiff = "Guru"; break;
		}
		
		GameItemData game = (GameItemData)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_WORDS);
		string categoryName = game.getCategoryName(difficulty, this.category);
		
		// Reports the difficulty label, category name, one-based level and the rating just passed
		// in, even when that rating did not beat the stored one.
		StatsManager.Instance.sendLevelComplete(stringDiff, categoryName, (this.level_selected + 1).ToString(), rating.ToString());
	}
		
	public void _loadState ()
	{
		string data = String.Empty;
		if(!_doesFileExist(progress_file_path))
		{
			return;
		}
		
		using(StreamReader sr = new StreamReader(progress_file_path))
		{	
			// The whole JSON is expected on one line, which is how _saveState writes it.
			data = sr.ReadLine();
			sr.Close();
			sr.Dispose();

			JsonData jsonDatas = JsonMapper.ToObject(data);

			for(int i = 0, l = jsonDatas.Count; i < l; i++)
			{
				// The cast maps array position i to the Difficulty with value i, so the enum
				// values must line up with the easy, medium, hard order that _saveState writes.
				Difficulty difficulty = (Difficulty)i;
				
				for(int j = jsonDatas[i].Count, k = 0; k < j; k++)
				{
					ProgressModel progressM = new ProgressModel();
					progressM.id = (int)jsonDatas[i][k]["id"];
					
					List<ProgressLevelModel> progressLevelModels = new List<ProgressLevelModel>();
					
					for(int length = jsonDatas[i][k]["items"].Count, n = 0; n < length; n++)
					{
						var dao = new ProgressLevelModel();
						int _level = (int)jsonDatas[i][k]["items"][n]["level"];
						int _rating = (int)jsonDatas[i][k]["items"][n]["rating"];
						dao.level = (Level)_level;
						dao.rating = _rating;
						
						progressLevelModels.Add(dao);
					}
					
					progressM.items = progressLevelModels;
					progress[difficulty].Add(progressM);
				}
			}
		}
		
	}
	
	public void _saveState ()
	{
		using (StreamWriter file = new StreamWriter(progress_file_path))
		{
			string easy = JsonMapper.ToJson(progress[Difficulty.EASY]);
			string medium = JsonMapper.ToJson(progress[Difficulty.MEDIUM]);
			string hard = JsonMapper.ToJson(progress[Difficulty.HARD]);

			// Builds a three-element JSON array by hand so that _loadState can tell the
			// difficulties apart by position.
			string str = "[";
			str += easy + ",";
			str += medium + ",";
			str += hard;
			str += "]";

			file.Write(str);	
			file.Flush();
			file.Close();
			file.Dispose();
		}
	}
	
	private bool _doesFileExist(string __filePath)
	{
		bool flag = true;
		if(!File.Exists(__filePath))
		{
			flag = false;
		}
		return flag;
	}
	
}
