/*
 * Answers unlock and completion questions from saved progress. A level or category opens once the
 * player's total points reach a threshold: the points are the sum of per-level ratings for the
 * current difficulty, and the threshold is built from category item counts times LEVEL_UNLOCK.
 * Difficulty is read from UserProgressManager's shared state and category lists from
 * GameDataManager's word data, so both must be set up before any query. The state passed to the
 * constructor supplies per-category pass counts and the selected category.
 */
using System.Collections.Generic;
using SoshiLibs.SoshiUnity;

public class ProgressAnalyser
{
	/// <summary>
	/// This is the number of points counted per level. It equals the pass mark of 3 used by
	/// ProgressState.getProgressCount.
	/// </summary>
	public const int LEVEL_UNLOCK = 3;
	public const int CATEGORY_UNLOCK = 9;

	private ProgressState state;

	public ProgressAnalyser (ProgressState state) 
	{
		this.state = state;
	}
	
	public bool isLevelActive (Level level)
	{
		int temp = 0;
		
		if(level == Level.LEVEL_1)
		{
			return true;
		}
		
		// Level N is only considered once level N-1 has a saved record; without one, the method
		// returns false.
		ProgressLevelModel plm = getProgress((Level)(level - 1));
		
		if(plm != null)
		{
			int currentLevel = ((int)level);
			int totalPoints = (int)UserProgressManager.Instance.getState().getState(ProgressState.STATE_POINTS);
			int selectedCategory = (int)state.getState(ProgressState.STATE_CATEGORY);
			
			Difficulty currentDifficulty = (Difficulty)UserProgressManager.Instance.getState().getState(ProgressState.STATE_LEVEL);
			GameItemData game = (GameItemData)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_WORDS);
			List<GameCategoryModel> gcm = game.getCategory(currentDifficulty);
			
			for(int i = 0; i < selectedCategory; ++i)
			{
				temp += (gcm[i].no_items * LEVEL_UNLOCK);
			}
			
			// Example: the selected category is 2 and the two earlier categories hold 4 and 5
			// items, so temp = (4+5)*3 = 27; for level 2 the threshold is 27 + 2*3 - 1 = 32
			// points.
			int levelpoints = temp + (currentLevel * LEVEL_UNLOCK) - 1;
			
			if(totalPoints >= levelpoints)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool isCategoryComplete (Category category)
	{
		int category_point = (int)category;
		int currentPoints = (int)UserProgressManager.Instance.getState().getState(ProgressState.STATE_POINTS);
		int totalPoints = getUnlockValue(category);
		
		// Category 0 counts as complete whatever the point total.
		return currentPoints >= totalPoints || category_point == 0;
	}
	
	public int getUnlockValue (Category category)
	{
		int category_point = (int)category;
		int level = 0;
		
		Difficulty currentDifficulty = (Difficulty)UserProgressManager.Instance.getState().getState(ProgressState.STATE_LEVEL);
		GameItemData game = (GameItemData)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_WORDS);
		List<GameCategoryModel> gcm = game.getCategory(currentDifficulty);
		
		// This sums the item counts of every category before this one, times LEVEL_UNLOCK. For
		// example, category 2 after categories of 4 and 5 items needs (4+5)*3 = 27, and category 0
		// needs 0. gcm must hold at least category_point entries, or indexing throws.
		for(int i = 0; i < category_point; ++i)
		{
			level += (gcm[i].no_items * LEVEL_UNLOCK);
		}
		
		return level;
	}
	
	public bool isLevelComplete (Difficulty difficulty, Category category)
	{
		GameItemData game = (GameItemData)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_WORDS);
		List<GameCategoryModel> gcm = game.getCategory(difficulty);
		
		for(int i = 0; i < gcm.Count; ++i)
		{
			// The match is by the model's id, not by list position. The progress count comes from
			// the state's current difficulty, not from the difficulty argument.
			if(gcm[i].id == (int)category)
			{
				int progressCount = state.getProgressCount((Category)gcm[i].id);
				if(progressCount >= gcm[i].no_items)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	public ProgressLevelModel getProgress (Level level)
	{
		// Returns the record for this level in the state's current difficulty and category, or
		// null if none exists.
		return (ProgressLevelModel)state.getState(ProgressState.STATE_PROGRESS, level);
	}
	
	public int getLastLevel (Difficulty difficulty)
	{
		int lastLevel = 0;
		
		GameItemData game = (GameItemData)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_WORDS);
		List<GameCategoryModel> gcm = game.getCategory(difficulty);
		
		// Counts completed categories from the start of the list and stops at the first unfinished
		// one. For example, complete, complete, incomplete, complete gives 2.
		for(int i = 0; i < gcm.Count; ++i)
		{
			int progressCount = state.getProgressCount((Category)gcm[i].id);
			if(progressCount >= gcm[i].no_items)
			{
				lastLevel ++;
			}
			else
			{
				break;
			}
		}
		
		return lastLevel;
	}

}
