/*
 * Builds the side-scrolling category pages for one difficulty and turns their button presses into
 * CategorySelectController messages. onChange stores the CategorySelectModel, and _update adds one
 * page per item: open if its category is complete or the difficulty is bought, locked otherwise.
 * _update then prices the pay buttons and places the scroller. An open page gets a grid of level
 * buttons, three per row, each showing its number and stars and sending MESSAGE_ITEM with its
 * index. The categoryModel and colour fields pass state between these steps, so their order
 * matters.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CategorySelectView : OnChangeListener 
{
	public CategorySelectController controller;
	public Button btn_back;
	public GameObject content;
    public GameObject category_ui;
    public GameObject locked_ui;
    public GameObject purchase_ui;
    public Button btn_purchase_back;
    public Button btn_purchase;
    public Button btn_restore;
    public GameObject purchase_category_ui;
    public Text txt_purchase_category;
    public Button btn_purchase_category;
    public GameObject purchase_level_ui;
    public Text txt_purchase_level;
    public Text txt_purchase_level_rating;
    public Button btn_purchase_level;
    public CategoryScrollerComponent scroller;
	/// <summary>
	/// Set by onChange and read later by _update, both store callbacks and both page builders, so
	/// it must be assigned before any of them runs.
	/// </summary>
	private CategorySelectModel categoryModel;
    /// <summary>
    /// Holds the theme of the open page built most recently; _bindItemView paints stars with its
    /// foreground, so it must be assigned before that page's levels are bound.
    /// </summary>
    private ColourTheme colour;

	/// <summary>
	/// Call once: each call adds another listener to every button, so a second call makes one press
	/// send its message twice. All three pay buttons send the same MESSAGE_LEVEL_PAY code.
	/// </summary>
	public void bindAction() 
	{
		btn_back.GetComponent<Button>().onClick.AddListener(()=>{
			controller.message(CategorySelectController.MESSAGE_BACK);
		});
        btn_purchase_back.GetComponent<Button>().onClick.AddListener(()=>{
            controller.message(CategorySelectController.MESSAGE_LEVEL_BACK);
        });
        btn_purchase.GetComponent<Button>().onClick.AddListener(()=>{
            controller.message(CategorySelectController.MESSAGE_LEVEL_PAY);
        });
        btn_purchase_level.GetComponent<Button>().onClick.AddListener(()=>{
            controller.message(CategorySelectController.MESSAGE_LEVEL_PAY);
        });
        btn_purchase_category.GetComponent<Button>().onClick.AddListener(()=>{
            controller.message(CategorySelectController.MESSAGE_LEVEL_PAY);
        });
        btn_restore.GetComponent<Button>().onClick.AddListener(()=>{
            controller.message(CategorySelectController.MESSAGE_LEVEL_RESTORE);
        });
	}

	public override void onChange<T>(T model) 
	{
		// Stored before _update so that the methods _update calls can read the model through the
		// field.
		categoryModel = model as CategorySelectModel;
		_update(model as CategorySelectModel);
	}

	private void _update(CategorySelectModel model) 
	{

        int maxItems = model.getItemCount();
        GameSceneManager.Instance.playAppSound("NewLevel");
        // Puts the content's right anchor at the item count in units of the parent's width, e.g. 4
        // for four categories.
        content.GetComponent<RectTransform>().anchorMax = new Vector2(model.getItemCount(), 1);

        Category position;

        // On a load the scroller starts at the last level reached for this difficulty, used as a
        // category value; otherwise it starts at the category saved in progress state.
        if(model.getIsLoad()) {
            position = (Category) UserProgressManager.Instance.getAnalyser().getLastLevel(categoryModel.getDifficulty());
        }
        else
        {
            position = (Category) UserProgressManager.Instance.getState().getState(ProgressState.STATE_CATEGORY, null);
        }

        foreach(GameCategoryModel item in model.getItems()) {

            // The CATEGORY state names each item in turn while its levels are built (isLevelActive
            // reads it); scroller.setPosition below writes the shown category back.
            UserProgressManager.Instance.getState().updateState(ProgressState.STATE_CATEGORY, (Category) item.id);
            bool hasUnlocked = UserProgressManager.Instance.getAnalyser().isCategoryComplete((Category) item.id);

            // A page opens if its category is complete or the difficulty has been bought; anything
            // else gets the locked page with its pay buttons.
            if(hasUnlocked || PurchaseManager.Instance.hasPurchaseUnlocked(model.getDifficulty())) {
                _createCategoryView(item);
            }
            else {
                _createLockedView(item);
            }

        }

        // When the store cannot purchase yet, only the main pay button is hidden here and the
        // store is initialised with onStoreInit and onStoreFail as callbacks. onStoreInit shows
        // and prices all three buttons, and onStoreFail hides all three.
        if(!PurchaseManager.Instance.canPurchase()) {
            btn_purchase.gameObject.SetActive(false);
            PurchaseManager.Instance.init(onStoreInit, onStoreFail);
        } else {
            btn_purchase.gameObject.SetActive(true);
            btn_purchase.gameObject.transform.GetComponentInChildren<Text>(true).text = PurchaseManager.Instance.getPrice(categoryModel.getDifficulty());

            btn_purchase_level.gameObject.SetActive(true);
            btn_purchase_level.gameObject.transform.GetComponentInChildren<Text>(true).text = PurchaseManager.Instance.getPrice(categoryModel.getDifficulty());

            btn_purchase_category.gameObject.SetActive(true);
            btn_purchase_category.gameObject.transform.GetComponentInChildren<Text>(true).text = PurchaseManager.Instance.getPrice(categoryModel.getDifficulty());
        }

        scroller.setPosition(position, model.getItemCount());

        // Only on a visit that is not a load: if the last level reached is past the saved
        // category, e.g. last level 3 against category 1, the scroller is disabled and told to
        // move on automatically.
        if(!model.getIsLoad()) {

            int lastLevel = UserProgressManager.Instance.getAnalyser().getLastLevel(categoryModel.getDifficulty());
            int iPosition = (int) position;

            if(lastLevel > iPosition) {
                scroller.setActive(false);
                scroller.onAutoTransition();
            }
        }
	}

    /// <summary>
    /// Store callback that reads categoryModel for the difficulty's price, so onChange must have
    /// run first.
    /// </summary>
    private void onStoreInit()
    {
        btn_purchase.gameObject.SetActive(true);
        btn_purchase.gameObject.transform.GetComponentInChildren<Text>(true).text = PurchaseManager.Instance.getPrice(categoryModel.getDifficulty());
        btn_purchase_level.gameObject.SetActive(true);
        btn_purchase_level.gameObject.transform.GetComponentInChildren<Text>(true).text = PurchaseManager.Instance.getPrice(categoryModel.getDifficulty());
        btn_purchase_category.gameObject.SetActive(true);
        btn_purchase_category.gameObject.transform.GetComponentInChildren<Text>(true).text = PurchaseManager.Instance.getPrice(categoryModel.getDifficulty());
    }

    private void onStoreFail()
    {
        btn_purchase.gameObject.SetActive(false);
        btn_purchase_level.gameObject.SetActive(false);
        btn_purchase_category.gameObject.SetActive(false);
    }

	/// <summary>
	/// Takes the col-th button of the row-th row under the grid and renames it to its level index,
	/// which _bindAction later parses back into the message id.
	/// </summary>
	private GameObject _getLevelItem(Transform grid, int row, int col, int index) 
	{
        GameObject item = grid.GetChild(row).GetChild(col).gameObject;
        item.name = index.ToString();
        return item;
	}

	/// <summary>
	/// Labels a level button with its 1-based number, e.g. index 0 shows 1. From the second level
	/// on, unless the difficulty read from STATE_LEVEL state is bought, an inactive level's image
	/// is dimmed to a translucent grey.
	/// </summary>
	private void _bindItemView(int index, GameObject view) 
	{

		string title = (index + 1).ToString();

        Text[] texts = view.GetComponentsInChildren<Text>();

        texts[0].text = title;

        ProgressLevelModel model = UserProgressManager.Instance.getAnalyser().getProgress((Level) index);

		Difficulty difficulty = (Difficulty) 
			UserProgressManager.Instance
			.getState().getState(ProgressState.STATE_LEVEL, null);

        if(index > 0 && !PurchaseManager.Instance.hasPurchaseUnlocked(difficulty)) {
            bool isActive = UserProgressManager.Instance.getAnalyser().isLevelActive((Level) index);
            if(!isActive) {
                view.transform.FindChild("Level").gameObject.GetComponent<Image>().color = new Color32(225, 225, 225, 165);
            }
        }

        // Colours the first rating star images with the page foreground, e.g. rating 2 lights two;
        // the rating must not exceed the number of star images.
        if(model != null) {

            Image[] stars = view.transform.FindChild("Level").FindChild("Stars").gameObject.GetComponentsInChildren<Image>();
            int rating = model.rating;

            for(int i = 0; i < rating; i++) {
                stars[i].color = colour.foreground;
            }
        }
	}

	private void _bindAction(GameObject view) 
	{
		// _getLevelItem set the view name to the level index, so pressing the first child's button
		// sends MESSAGE_ITEM with that index.
		int id = System.Convert.ToInt16(view.name);
        view.transform.GetChild(0).gameObject.GetComponentInChildren<Button>().onClick.AddListener(() => 
		{
			controller.message(CategorySelectController.MESSAGE_ITEM, id);
		});
	}

    /// <summary>
    /// Converts a level to a scroll value falling by one step every three levels: level 7 with 4
    /// items gives step 2, 2/4 = 0.5, result 0.5; level 0 gives 1.0.
    /// </summary>
    private float _calculateScrollPosition(int level, int max_items)
    {
        // level / 3 is integer division, so the floor has already happened before FloorToInt.
        int position = Mathf.FloorToInt(level / 3);
        float width = 1.0f;

        float position_percentage = ((float) position / max_items) * width;

        float final_position = (1.0f - position_percentage);

        return final_position;
    }

	private void _createCategoryView(GameCategoryModel item) 
    {
        int rows = 3; 
        int col = 0; 
        int row = 0;

        colour = item.colour;

        GameObject categoryRow;
        GameObject current_group = Object.Instantiate(category_ui);
        current_group.GetComponent<Image>().color = colour.background;

        #region ButtonLogic
        // The first page brightens only Right-Arrow, the last only Left-Arrow, and every page
        // between them both; with a single item only Right-Arrow changes.
        if(item.id == 0) {
            current_group.transform.FindChild("Right-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
        } else if(item.id == (categoryModel.getItemCount() - 1)) {
            current_group.transform.FindChild("Left-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
        } else {
            current_group.transform.FindChild("Left-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
            current_group.transform.FindChild("Right-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
        }

        #endregion

        #region CategoryView
        current_group.transform.FindChild("Level").gameObject.GetComponent<Text>().text = item.title;
        current_group.transform.FindChild("Level").gameObject.GetComponentInChildren<Text>().color = colour.foreground;
        current_group.transform.FindChild("Title").gameObject.GetComponent<Text>().text = item.name;
        // Open pages show the model's overall progress string in Stars, while locked pages show
        // the per-category unlock value.
        current_group.transform.FindChild("Stars").gameObject.GetComponentInChildren<Text>().text = categoryModel.getProgress();
        current_group.transform.FindChild("Stars").gameObject.GetComponentInChildren<Text>().color = colour.background;


        current_group.transform.SetParent(content.transform);


        // set the RectTransform settings
        current_group.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
        current_group.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
        current_group.transform.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        #endregion

        Transform grid = current_group.transform.FindChild("Grid");

        // Height controls width at a ratio of 1, so the grid stays square.
        AspectRatioFitter fitter = grid.gameObject.AddComponent<AspectRatioFitter>();
        fitter.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
        fitter.aspectRatio = 1f;

        // Each row holds three levels: the first row is made at i = 0, and a new one each time i
        // reaches 3, 6, 9 and so on. For 7 levels the rows come out 0,0,0,1,1,1,2, giving three
        // rows. Each row prefab must have at least three children for _getLevelItem.
        for(int i = 0; i < item.no_items; i++) {

            if(col == 0 && i == 0) {

                categoryRow = Object.Instantiate(Resources.Load("Prefabs/UI/CategoryRowUI")) as GameObject;
                categoryRow.transform.SetParent(grid.transform);

                categoryRow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
                categoryRow.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
                categoryRow.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
            }
            
            if(i == rows) {

                col = 0;
                row++;
                rows += 3;

                categoryRow = Object.Instantiate(Resources.Load("Prefabs/UI/CategoryRowUI")) as GameObject;
                categoryRow.transform.SetParent(grid.transform);

                categoryRow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
                categoryRow.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
                categoryRow.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
            }

            GameObject view = _getLevelItem(grid, row, col, i);
            _bindItemView(i, view);
            _bindAction(view);

            // Each level button springs to full scale over 0.8 seconds.
            iTween.ScaleTo(view, iTween.Hash(
                            "time", 0.8f,
                            "scale", new Vector3(1, 1, 1),
                            "easetype", iTween.EaseType.spring
                        ));

            col++;
        }


        // add dummy row
        if(grid.childCount < 3) {

            int no_rows = 3 - grid.childCount;

            for(int i = 0; i < no_rows; i++) {
                GameObject dummy = new GameObject("PlaceholderRow");
                RectTransform dr_trans = dummy.AddComponent<RectTransform>();
                dr_trans.transform.SetParent(grid.transform);

                dr_trans.anchoredPosition = new Vector2(0,0);
                dr_trans.sizeDelta = new Vector2(0,0);
                dr_trans.transform.localScale = new Vector3(1,1,1);

                LayoutElement element = dummy.AddComponent<LayoutElement>();
                element.minHeight = 80;
                element.preferredHeight = 80;
            }
        }


        // reset your settings
        col = 0;
        row = 0;
    }

    /// <summary>
    /// Locked pages leave the colour field untouched and build no level grid; their Stars text
    /// shows the category's unlock value.
    /// </summary>
    private void _createLockedView(GameCategoryModel item) 
    {
        // create ui component
        GameObject current_group = Object.Instantiate(locked_ui);

        current_group.GetComponent<Image>().color = item.colour.background;

        current_group.transform.SetParent(content.transform);

        // set the RectTransform settings
        current_group.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
        current_group.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
        current_group.transform.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

        #region ButtonLogic
        if(item.id == 0) {
            current_group.transform.FindChild("Right-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
        } else if(item.id == (categoryModel.getItemCount() - 1)) {
            current_group.transform.FindChild("Left-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
        } else {
            current_group.transform.FindChild("Left-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
            current_group.transform.FindChild("Right-Arrow").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 191);
        }
        #endregion

        #region CategoryView
        current_group.transform.FindChild("Level").gameObject.GetComponent<Text>().text = item.title;
        current_group.transform.FindChild("Level").gameObject.GetComponentInChildren<Text>().color = item.colour.foreground;
        current_group.transform.FindChild("Locked").gameObject.GetComponentInChildren<Image>().color = item.colour.foreground;

        current_group.transform.FindChild("Locked").gameObject.GetComponentInChildren<Button>().onClick.AddListener(()=>{
            // The padlock and the pay buttons both send MESSAGE_LEVEL_PAY_MESSAGE with the value 1.
            controller.message(CategorySelectController.MESSAGE_LEVEL_PAY_MESSAGE, 1);
        });

        current_group.transform.FindChild("Title").gameObject.GetComponent<Text>().text = item.name;
        current_group.transform.FindChild("Title").gameObject.GetComponent<Text>().color = Color.white;

        int progressCount = UserProgressManager.Instance.getAnalyser().getUnlockValue((Category) item.id);

        current_group.transform.FindChild("Stars").gameObject.GetComponentInChildren<Text>().text = progressCount.ToString();
        current_group.transform.FindChild("Stars").gameObject.GetComponentInChildren<Text>().color = item.colour.background;

        current_group.transform.FindChild("Pay").gameObject.GetComponentInChildren<Text>().color = item.colour.foreground;

            current_group.transform.FindChild("Pay").gameObject.GetComponentInChildren<Button>().onClick.AddListener(()=>{
                controller.message(CategorySelectController.MESSAGE_LEVEL_PAY_MESSAGE, 1);
            });

        #endregion
    }

    private void _bindPromoView() {
        
    }
}
