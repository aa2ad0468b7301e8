/*
 * Tracks which difficulty packs are unlocked and runs in-app purchases through the Prime31 IAP
 * plugin. Unlock status is kept only in marker files under persistent data: one profile file
 * unlocks everything, and one file per difficulty unlocks that pack. Only whether each file exists
 * matters. init must run first, because it builds the file paths and product ids that unlock,
 * restorePurchases and the Android restore rely on. Each successful purchase or restore writes the
 * marker file and sets the in-memory flag together.
 */
using UnityEngine;
using SoshiLibs.SoshiUnity;
using System;
using System.IO;


public class PurchaseManager
{
	/// <summary>
	/// This is the per-language base product id, and the three pack ids add a suffix to it. All of
	/// them stay empty when init skips store setup.
	/// </summary>
	string productid = String.Empty;
	string productideasy = String.Empty;
	string productidmedium = String.Empty;
	string productidhard = String.Empty;

	/// <summary>
	/// These are the store prices shown for each pack; they stay "0.00" until the product query
	/// answers.
	/// </summary>
	string priceideasy = "0.00";
	string priceidmedium = "0.00";
	string priceidhard = "0.00";
	
	string file_path_v2 = String.Empty;
	string file_path = String.Empty;
	
	bool hasPurchased;
	bool hasPurchasedEasy;
	bool hasPurchasedMedium;
	bool hasPurchasedHard;
	
	/// <summary>
	/// Set only after the store returns at least one product, and reported by canPurchase.
	/// </summary>
	bool hasInit;
	
	
	System.Action onsuccess;
	System.Action onfail;
	
	/// <summary>
	/// The singleton is created eagerly, but its paths and flags are only filled in when init runs.
	/// </summary>
	private static PurchaseManager instance = new PurchaseManager();
	public static PurchaseManager Instance 
	{ 
		get { return PurchaseManager.instance; } 
	}
	
	public void init (System.Action oninit = null, System.Action onfail = null)
	{
		// Data component 0 is cast to the language settings.
		GameLanguageSettings settings = (GameLanguageSettings)GameDataManager.Instance.getDataComponent(0);
		file_path = Application.persistentDataPath + "/com.synedex.wordup." + settings.language.ToString().ToLower() + ".profile.dat";		
		file_path_v2 = Application.persistentDataPath + "/com.synedex.wordup." + settings.language.ToString().ToLower();
		
		hasPurchased = _load();
		
		hasPurchasedEasy = _loadv2(".easy.dat");
		hasPurchasedMedium = _loadv2(".medium.dat");
		hasPurchasedHard = _loadv2(".hard.dat");
		
		// Store setup is skipped when the single profile file exists or all three packs are owned,
		// and then product ids and prices keep their defaults.
		if(!hasPurchased)
		{
			if(!hasPurchasedEasy || !hasPurchasedMedium || !hasPurchasedHard)
			{
				productid = "com.synedex.wordup.payment." + settings.language.ToString().ToLower();
				productideasy = productid + ".newbie";
				productidmedium = productid + ".handy";
				productidhard = productid + ".guru";
				
				Prime31.IAP.init(PurchaseLiscenseKey.get (settings.language));
		 		Prime31.IAP.requestProductData(
					new string[]{productideasy, productidmedium, productidhard}, 
					new string[]{productideasy, productidmedium, productidhard}, 
					productList =>
				{
					// An empty product list goes to onfail and leaves hasInit false.
					if(productList.Count > 0)
					{
						int len = 0;
						foreach (Prime31.IAPProduct product in productList) 
						{
							Prime31.IAPProduct temp = product;
							
							// Any product that matches neither the easy nor the medium id sets the
							// hard price.
							if(temp.productId == productideasy)
							{
								priceideasy = productList[len].price;
							}
							else if(temp.productId == productidmedium)
							{
								priceidmedium = productList[len].price;
							}
							else
							{
								priceidhard = productList[len].price;
							}
							
							len++;
						}
						
						// The Android restore runs only when nothing at all is owned yet.
						if(!hasPurchased && !hasPurchasedEasy && !hasPurchasedMedium && !hasPurchasedHard)
						{
							_restoreAndroidPurchases();
						}
						
						hasInit = true;
						
						if(oninit != null)
						{
							oninit();
						}
					}
					else
					{
						if(onfail != null)
						{
							onfail();
						}
					}
				});
			}
		}
	}
	
	public bool hasPurchaseUnlocked(Difficulty difficulty)
	{
		// The single profile unlock covers every difficulty.
		if(hasPurchased)
		{
			return true;
		}
		
		switch(difficulty)
		{
			case Difficulty.EASY: return hasPurchasedEasy;
			case Difficulty.MEDIUM: return hasPurchasedMedium;
			case Difficulty.HARD: return hasPurchasedHard;
		}
		
		return hasPurchased;
	}
	
	public bool canPurchase() 
	{
		return hasInit;
	}
	
	public string getPrice(Difficulty difficulty)
	{
		switch(difficulty)
		{
			case Difficulty.EASY: return priceideasy;
			case Difficulty.MEDIUM: return priceidmedium;
			case Difficulty.HARD: return priceidhard;
		}
		
		return "0.00";
	}
	
	public void unlock (Difficulty difficulty, System.Action onsuccess, System.Action onfail)
	{
		string id = string.Empty;
		
		switch(difficulty)
		{
			case Difficulty.EASY: id = productideasy; break;
			case Difficulty.MEDIUM: id = productidmedium; break;
			case Difficulty.HARD: id = productidhard; break;
			default: id = string.Empty; break;
		}
		
		// The ids are empty if init never built them. The result callback chooses the pack from
		// the suffix text of the id.
		Prime31.IAP.purchaseNonconsumableProduct( id, (complete, error) =>
		{    
			if( complete )
			{
				// A completed id containing neither "newbie" nor "handy" is recorded as the hard
				// pack.
				if(id.Contains("newbie"))
				{
					_savev2(".easy.dat");
					hasPurchasedEasy = true;
				}
				else if(id.Contains("handy"))
				{
					_savev2(".medium.dat");
					hasPurchasedMedium = true;
				}
				else
				{
					_savev2(".hard.dat");
					hasPurchasedHard = true;
				}
				
				// The callbacks are stored on the instance before they are invoked.
				this.onsuccess = onsuccess;
				this.onsuccess();
			}
			else
			{
				Prime31.Utils.logObject( error );
				
				this.onfail = onfail;
				this.onfail();
			}
		});
	}

	public void restorePurchases (System.Action onsuccess, System.Action onfail)
	{
		// The callback runs once per restored product id. onsuccess fires for each id that matches
		// a known product, and any other id is ignored.
		Prime31.IAP.restoreCompletedTransactions( productid => 
		{
			// loop through all restored product ids
			if(String.Compare(this.productid, productid) == 0) 
			{
				_save ();
				hasPurchased = true;
				
				this.onsuccess = onsuccess;
				this.onsuccess();
			}
			else if(String.Compare(productideasy, productid) == 0)
			{
				_savev2(".easy.dat");
				hasPurchasedEasy = true;
				
				this.onsuccess = onsuccess;
				this.onsuccess();
			}
			else if(String.Compare(productidmedium, productid) == 0)
			{
				_savev2(".medium.dat");
				hasPurchasedMedium = true;
				
				this.onsuccess = onsuccess;
				this.onsuccess();
			}
			else if(String.Compare(productidhard, productid) == 0)
			{
				_savev2(".hard.dat");
				hasPurchasedHard = true;
				
				this.onsuccess = onsuccess;
				this.onsuccess();
			}
		});
	}
	
	private bool _load ()
	{
		// Only the file's existence is checked; its contents are never read.
		if(File.Exists(file_path))
		{
			return true;
		}
		
		return false;
	}
	
	private bool _loadv2 (string path)
	{
		if(File.Exists(file_path_v2 + path))
		{
			return true;
		}
		
		return false;
	}
	
	private void _save ()
	{
		using (StreamWriter file = new StreamWriter(file_path))
		{
			string str = "{\"isPremium\":";
			str += "true";
			str += "}";
			file.Write(str);	
			file.Flush();
			file.Close();
			file.Dispose();
		}
	}
	
	private void _savev2 (string path)
	{
		using (StreamWriter file = new StreamWriter(file_path_v2 + path))
		{
			// The content is a fixed JSON object, since readers only test whether the file exists.
			string str = "{\"isPremium\":";
			str += "true";
			str += "}";
			file.Write(str);	
			file.Flush();
			file.Close();
			file.Dispose();
		}
	}
	
	private void _restoreAndroidPurchases()
	{
		if(!hasPurchased)
		{
			// Walks the plugin's list of items already bought on Android and records each one
			// whose id is known.
			foreach (Prime31.GooglePurchase purchaseItem in Prime31.IAP.androidPurchasedItems) 
			{
				if(String.Compare(purchaseItem.productId, productid) == 0) 
				{
					hasPurchased = true;
					_save();
				}
				else if(String.Compare(purchaseItem.productId, productideasy) == 0) 
				{
					hasPurchasedEasy = true;
					_savev2(".easy.dat");
				}
				else if(String.Compare(purchaseItem.productId, productidmedium) == 0) 
				{
					hasPurchasedMedium = true;
					_savev2(".medium.dat");
				}
				else if(String.Compare(purchaseItem.productId, productidhard) == 0) 
				{
					hasPurchasedHard = true;
					_savev2(".hard.dat");
				}
			}
		}
	}
}
