/*
 * Keeps the game's localisation in step with the device language and finds prefabs, audio clips
 * and text assets by name. One component registers itself in Awake as sharedManager. Each frame,
 * Update maps the system language's English name to a code; when LocalizationManager supports that
 * code and has another language loaded, it switches language and raises onLanguageChange. The
 * asset loaders search in a fixed order: the loaded asset bundle named by the request tag, then
 * Resources under that tag, then each bundle listed in the tag's stage requirements (bundle first,
 * then Resources), and finally Resources by bare name. An error is logged only when that last step
 * fails.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MelriRia;

public class ResourceManager : MonoBehaviour {
	
	/// <summary>
	/// Holds English language names matched against the dictionary keys, not codes; a listed name
	/// falls back to the default code.
	/// </summary>
	public List<string> unsupportedLanguages = new List<string>();
	
	private static ResourceManager instance;

	/// <summary>
	/// Maps English language names to language codes; any name missing here falls back to the
	/// default code in getLanguageCode.
	/// </summary>
	private Dictionary<string, string> languageDictionary = new Dictionary<string, string>
	{
		{ A.j.afs(94263), A.j.afs(94115) },
		{ A.j.afs(94278), A.j.afs(94293) },
		{ A.j.afs(94298), A.j.afs(94311) },
		{ A.j.afs(94316), A.j.afs(94329) },
		{ A.j.afs(94334), A.j.afs(94349) },
		{ A.j.afs(94354), A.j.afs(94369) },
		{ A.j.afs(94374), A.j.afs(94389) },
		{ A.j.afs(94394), A.j.afs(94415) },
		{ A.j.afs(94426), A.j.afs(74366) },
		{ A.j.afs(94441), A.j.afs(74361) }
	};

	public string debugLocal;
	/// <summary>
	/// Null until Awake runs; a later component's Awake replaces an earlier instance.
	/// </summary>
	public static ResourceManager sharedManager
	{
		get
		{
			return instance;
		}
	}

	public EventHandler onLanguageChange;
	private IEnumerator internetConnectionTestCoroutine;

	private void Awake()
	{
		ResourceManager.instance = this;
	}

	// Update is called once per frame
	void Update () 
	{
		// Update local
		string isoCode = getLanguageCode(MelriRia.LocalizationManager.sharedManager.GetSystemLanguageEnglishName());
		if (MelriRia.LocalizationManager.sharedManager.IsLanguageSupported(isoCode))
		{
			// The change and the event fire only when the mapped code differs from the loaded one,
			// so the following frames do nothing until the device language changes.
			if (MelriRia.LocalizationManager.sharedManager.LoadedLanguage != isoCode)
			{				
				// Change Language
				MelriRia.LocalizationManager.sharedManager.ChangeLanguage(isoCode);
				UnityEngine.Debug.Log(A.j.afs(94074) + isoCode);
				
				//Do we need to update any data
				if (this.onLanguageChange != null)
				{
					// Handlers run after ChangeLanguage, so they already see the new language
					// loaded.
					this.onLanguageChange(this, EventArgs.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Returns the dictionary code for a known name that is not excluded. Any other name, including
	/// one listed in unsupportedLanguages, gets the default, which is the same value as the code of
	/// the first dictionary entry.
	/// </summary>
	private string getLanguageCode(string languageName)
	{
		string isoCode = A.j.afs(94115);
		if (this.languageDictionary.ContainsKey(languageName))
		{
			if (!this.unsupportedLanguages.Contains(languageName))
			{
				isoCode = this.languageDictionary[languageName];
			}
		}
		return isoCode;
	}
	public string getDeviceLanguageCode()
	{
		return getLanguageCode(MelriRia.LocalizationManager.sharedManager.GetSystemLanguageEnglishName());
	}

	
	/// <summary>
	/// Uses an empty request tag, so the tag-specific steps use the empty string as bundle key and
	/// path prefix.
	/// </summary>
	public GameObject LoadPrefab(string name)
	{
		return LoadPrefab(name, string.Empty);			
	}

	/// <summary>
	/// Runs the search as a coroutine on this component. onPrefabLoad is called once, with the
	/// prefab or with null when nothing is found, unless the coroutine is stopped first, for
	/// example by deactivating or destroying this object.
	/// </summary>
	public void LoadPrefabAsync(string name, string requestTag, Action<GameObject> onPrefabLoad)
	{
		Coroutine cor = StartCoroutine(AsyncPrefabLoadRoutine(requestTag, name, onPrefabLoad));
	}
	
	/// <summary>
	/// Uses the same order as LoadPrefab, but each step waits on an async request; a required
	/// bundle equal to requestTag is searched again rather than skipped.
	/// </summary>
	private IEnumerator AsyncPrefabLoadRoutine(string requestTag,
											   string name,
											   Action<GameObject> onPrefabLoad)
	{
		{
			// Try from loaded asset bundles
			if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(requestTag))
			{
				AssetBundle bundle = AssetBundleManager.instance.loadedAssetBundles[requestTag].bundle;
				AssetBundleRequest requests = bundle.LoadAssetAsync(name, typeof(GameObject));
				yield return requests;
				if (requests.asset != null)
				{
					onPrefabLoad((GameObject)requests.asset);
					yield break;
				}
			}
		}
		
		{
		// Try from resources folder
			string path = requestTag + A.j.afs(28452) + name;
			ResourceRequest request = Resources.LoadAsync<GameObject>(path);
			
			yield return request;
			
			if (request.asset != null)
			{
				onPrefabLoad((GameObject)request.asset);
				yield break;
			}
		}
		
		StageRequirements stageRequirements = GameConfig.data.getStageRequirements(requestTag);
		if (stageRequirements != null)
		{
			foreach (string required in stageRequirements.getRequiredAssetBundles())
			{
				{
					// Try from loaded asset bundles
					if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(required))
					{
						AssetBundle bundle = AssetBundleManager.instance.loadedAssetBundles[required].bundle;
                        AssetBundleRequest request = bundle.LoadAssetAsync(name, typeof(GameObject));
						yield return request;
						if (request.asset != null)
						{
							onPrefabLoad((GameObject)request.asset);
							yield break;
						}
					}
				}
				
				// Try from resources folder
                ResourceRequest secondRequest = Resources.LoadAsync<GameObject>(required + A.j.afs(28452) + name);
                yield return secondRequest;

                if (secondRequest.asset != null)
                {
                    onPrefabLoad((GameObject)secondRequest.asset);
                    yield break;
                }
			}
		}
		
		// If all else fails, try loading from the main bundle
		ResourceRequest thirdRequest = Resources.LoadAsync<GameObject>(name);
		yield return thirdRequest;
		// On a final miss it logs, falls through and reports null to the callback.
		if (thirdRequest.asset == null)
		{
			LogManager.sharedManager.LogError(A.j.afs(94120) + name);
		}
		else
		{
			onPrefabLoad((GameObject)thirdRequest.asset);
			yield break;
		}
	
		onPrefabLoad(null);	
		yield break;
	}
	
	/// <summary>
	/// Synchronous form of the search; returns null after logging when no step finds a GameObject.
	/// A bundle entry of another type yields null from LoadAsset, and the search goes on.
	/// </summary>
	public GameObject LoadPrefab(string name, string requestTag)
	{
		{
		// Try from loaded asset bundles
			
			if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(requestTag))
			{
				AssetBundle bundle = AssetBundleManager.instance.loadedAssetBundles[requestTag].bundle;
				
				GameObject gameObject =  (GameObject)bundle.LoadAsset(name, typeof(GameObject));
				if (gameObject != null)
				{
					return gameObject;
				}
			}
		}
		
		{
		// Try from resources folder
			
			string path = requestTag + A.j.afs(28452) + name;
			GameObject gameObject = Resources.Load<GameObject>(path);
			if (gameObject != null)
			{
				return gameObject;
			}
		}
		
		if (GameConfig.data.getStageRequirements(requestTag) != null)
		{
			List<string> requiredStages = GameConfig.data.getStageRequirements(requestTag).getRequiredAssetBundles();
			foreach (string required in requiredStages)
			{
				// The request tag itself was already tried above, so it is skipped here.
				if (required != requestTag)
				{
					// Try from loaded asset bundles
					if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(required))
					{
						AssetBundle bundle = AssetBundleManager.instance.loadedAssetBundles[required].bundle;
						
						GameObject gameObject =  (GameObject)bundle.LoadAsset(name, typeof(GameObject));
						if (gameObject != null)
						{
							return gameObject;
						}
					}
				
					// Try from resources folder
					GameObject prefab = Resources.Load<GameObject>(required + A.j.afs(28452) + name);
					if (prefab != null)
					{
						return prefab;
					}
				}
			}
		}
		
		// If all else fails, try loading from the main bundle
		GameObject prefabFromMain =Resources.Load<GameObject>(name);
		if (prefabFromMain == null)
		{
			LogManager.sharedManager.LogError(A.j.afs(94120) + name);
		}
		return prefabFromMain;	
	}
	
	/// <summary>
	/// Performs the same search as LoadPrefab for an AudioClip. Here only the bundle step skips a
	/// required entry equal to requestTag, so the tag's Resources path can be tried a second time.
	/// </summary>
	public AudioClip LoadSound(string name, string requestTag)
	{	
		{
		// Try from loaded asset bundles
			if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(requestTag))
			{
				AssetBundle bundle = AssetBundleManager.instance.loadedAssetBundles[requestTag].bundle;
				AudioClip clip =  (AudioClip)bundle.LoadAsset(name, typeof(AudioClip));
				if (clip != null)
				{
					return clip;
				}
			}
		}
		
		{
		// Try from resources folder
			
			string path = requestTag + A.j.afs(28452) + name;
			AudioClip clip = Resources.Load<AudioClip>(path);
			if (clip !=null)
			{
				return clip;
			}
		}
		
		if (GameConfig.data.getStageRequirements(requestTag) != null)
		{
			List<string> requiredStages = GameConfig.data.getStageRequirements(requestTag).requiredAssetBundles;
			foreach (string required in requiredStages)
			{
				if (required != requestTag)
				{
					if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(required))
					{
						AssetBundle bundle = AssetBundleManager.instance.loadedAssetBundles[required].bundle;
						
						AudioClip  clip =  (AudioClip)bundle.LoadAsset(name, typeof(AudioClip));
						if (clip != null)
						{
							return clip;
						}
					}
				}
				// Try from resources folder
				AudioClip clipOfBundle = Resources.Load<AudioClip>(required + A.j.afs(28452) + name);
				if (clipOfBundle !=null)
				{
					return clipOfBundle;
				}
			}
		}
		
		// If all else fails, try loading from the main bundle
		AudioClip clipOfMain =Resources.Load<AudioClip>(name);
		if (clipOfMain == null)
		{
			LogManager.sharedManager.LogError(A.j.afs(94167) + name);
		}
		return clipOfMain;		
	}

	
	/// <summary>
	/// Looks only in Resources under the request tag, with no bundle or fallback step; on a miss it
	/// logs the path and returns null.
	/// </summary>
	public TextAsset LoadTextAsset(string name, string requestTag)
	{
		string path = requestTag + A.j.afs(28452) + name;
				
		TextAsset textAsset = Resources.Load<TextAsset>(path);
		if (textAsset == null)
		{
			LogManager.sharedManager.LogError(A.j.afs(94222) + path);
		}
		
		return textAsset;
	}

}
