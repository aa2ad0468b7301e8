/*
 * Two observable screen models. In each, setDefaultState replaces all of the fields and then
 * notifies observers once with the model. Clone builds a new model through the protected copy
 * constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SoshiLibs.Generic;

[Serializable]
public class CategorySelectModel : Observable {
	private string progress;
	private List<GameCategoryModel> items;
	private Difficulty difficulty;
	private bool isLoad;

	public CategorySelectModel() {
		this.items = new List<GameCategoryModel>();
		this.progress = string.Empty;
	}

	protected CategorySelectModel(CategorySelectModel copy) {
		// The copy gets a new list that holds the same GameCategoryModel objects, not copies of
		// them.
		this.items = new List<GameCategoryModel>(copy.getItems());
		this.progress = copy.getProgress();
		this.difficulty = copy.getDifficulty();
		this.isLoad = copy.getIsLoad();
	}

	public void setDefaultState(List<GameCategoryModel> items, Difficulty level, string progress, bool isLoad) {
		// Keeps the caller's list itself, so changes the caller makes to it later also show in
		// this model.
		this.items = items;
		this.progress = progress;
		this.difficulty = level;
		this.isLoad = isLoad;

		this._notifyObservers( this );
	}

	public List<GameCategoryModel> getItems() {
		return this.items;
	}

	public bool getIsLoad() {
		return this.isLoad;
	}

	public int getItemCount() {
		return this.items.Count;
	}

	public Difficulty getDifficulty() {
		return this.difficulty;
	}

	public string getProgress() {
		return this.progress;
	}

	public virtual System.Object Clone() {
		return new CategorySelectModel( this );
	}
}

[Serializable]
public class LevelSelectModel : Observable {
	private string icon;
	private string title;

	public LevelSelectModel() {
		
	}

	protected LevelSelectModel(LevelSelectModel copy) {
		// string.Copy throws on null, so Clone only works after setDefaultState has stored a
		// non-null icon and title.
		this.icon = string.Copy( copy.icon );
		this.title = string.Copy( copy.title );
	}

	public void setDefaultState(string icon, string title) {
		this.title = title;
		this.icon = icon;

		this._notifyObservers( this );
	}

	public string getTitle() {
		return this.title;
	}

	public string getIcon() {
		return this.icon;
	}

	public virtual System.Object Clone() {
		return new LevelSelectModel( this );
	}
}
