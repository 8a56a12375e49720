/*
 * Downloads images by URL into Unity textures and shares each download among all callers that ask
 * for the same URL while it is in progress. The batch call wraps each URL in a TextureRequest,
 * starts one coroutine per URL, and reports the batch once every texture has arrived. The
 * coroutine keeps one pending entry per URL in a dictionary. The first caller for a URL downloads
 * it with BestHTTP, and later callers only append their callbacks. When the download ends, the
 * finishing step removes the entry and calls every stored callback. The component is a scene
 * singleton, created on demand through instance.
 */
using System.Collections.Generic;
using System.IO;
using SimpleDiskUtils;
using UnityEngine;
using BestHTTP;
using System;
using System.Collections;


namespace MelriRia
{
	public class CachingManager : MonoBehaviour
	{
		private int numOfSimulatniousRequests;
		private static CachingManager _cachingManagerSharedInstance;
        /// <summary>
        /// Keyed by URL. An entry exists only while that URL's download runs, and it holds the
        /// callbacks of every caller waiting on it.
        /// </summary>
        private Dictionary<string, CachingManagerDownloadRequests> PendingDownloadrequestsDictionary = new Dictionary<string, CachingManagerDownloadRequests>();

        /// <summary>
        /// Creates a GameObject carrying this component on first use, if no instance has registered
        /// itself in Awake or Start.
        /// </summary>
        public static CachingManager instance
        {
            get
            {
                if (_cachingManagerSharedInstance == null)
                {
	                _cachingManagerSharedInstance = CachingManager.Create();
                }

                return _cachingManagerSharedInstance;
            }
        }

        /// <summary>
        /// Returns the registered instance without creating one, so it is null until an instance
        /// has woken.
        /// </summary>
        public static CachingManager SharedCachingManager()
        {
            return _cachingManagerSharedInstance;
        }

        /// <summary>
        /// Pairs a URL with its texture. The texture stays null until that URL's download succeeds,
        /// which is how the batch call tells finished entries from unfinished ones.
        /// </summary>
        public class TextureRequest 
        {
        	private string _url;
        	private Texture2D _texture;
        	
        	public TextureRequest(string url)
        	{
        		this.url = url;
        		this.texture = null;
        	}
        	
        	public string url
        	{
        		get{ return _url; }
        		private set{ _url = value; }
        	}
        	
        	public Texture2D texture
        	{
        		get{ return _texture; }
        		private set{ _texture = value; }
        	}
        	
        	public	void setTexture(Texture2D texture)
        	{
        		this.texture = texture;
        	}
        }
        void Start()
        {
	        _cachingManagerSharedInstance = this;
        }

        void Awake()
        {
	        _cachingManagerSharedInstance = this;
        }
        
        /// <summary>
        /// onComplete fires once, after every URL has a texture. onFaliure is called with the batch
        /// sender for each URL whose download fails, so it can fire more than once, and onComplete
        /// then never fires because that slot stays null.
        /// </summary>
        public void LoadImagesFromCacheOrWeb( string[] imagesUrl, object sender,  Action<TextureRequest[], object> onComplete, Action<object> onFaliure)
        {
			int i;
			var textureRequests = new TextureRequest[ imagesUrl.Length ];
        	
			i = 0;
			foreach( string imageUrl in imagesUrl )
			{
				textureRequests[ i ] = new TextureRequest(imageUrl);
				
				Action<Texture2D, object> textureOnComplite  = delegate(Texture2D texture, object internalSender) 
				{
					// The per-URL sender is the boxed array index: with two URLs, the first
					// callback receives 0 and the second receives 1, and each fills its own slot.
					int currindex = (int)internalSender;
					textureRequests[ currindex ].setTexture( texture);
					bool imagesAreCompleted = true;
					
					foreach( TextureRequest request in textureRequests )
					{
						if ( request.texture == null )
						{
							imagesAreCompleted = false;
							break;
						}
					}

					if ( imagesAreCompleted )
					{
						onComplete.Invoke( textureRequests, sender);
					}
				};
				
				Action<object> textureOnFalilure = delegate(object internalSender) 
				{
					onFaliure.Invoke( sender );
				};
				
				// i is boxed at this call, so each coroutine carries the index it had on this
				// pass.
				LoadImageFromCacheOrWeb( imageUrl, i, textureOnComplite, textureOnFalilure);
                
                i++;
			}
        }
        
        public void LoadImageFromCacheOrWeb( string imageURL, object sender, Action<Texture2D, object> onComplete, Action<object> onFaliure)
        {
        	StartCoroutine(LoadImageFromCacheOrWebRoutine( imageURL, sender, onComplete, onFaliure ));
        }
        
        /// <summary>
        /// Only the first caller for a URL downloads it. Callers arriving while that download runs
        /// join the pending entry and end at once.
        /// </summary>
        IEnumerator LoadImageFromCacheOrWebRoutine( string imageURL, object sender, Action<Texture2D, object> onComplete, Action<object> onFaliure)
        {
            lock (this)
            {
                CachingManagerDownloadRequests currRequestBlob = null;
                if (PendingDownloadrequestsDictionary.ContainsKey(imageURL))
                {
                    PendingDownloadrequestsDictionary.TryGetValue(imageURL, out currRequestBlob);

                    currRequestBlob.onCompletes.Add(onComplete);
                    currRequestBlob.sender.Add(sender);
                    currRequestBlob.onFailures.Add(onFaliure);

                    yield break;
                }
                else
                {
                    currRequestBlob = new CachingManagerDownloadRequests();
                    currRequestBlob.onCompletes.Add(onComplete);
                    currRequestBlob.sender.Add(sender);
                    currRequestBlob.onFailures.Add(onFaliure);
                    PendingDownloadrequestsDictionary.Add(imageURL, currRequestBlob);
                }
            }

            // The 8×8 size is a marker. LoadImage resizes the texture to the decoded image, so a
            // texture still 8×8 afterwards is treated as a failure, including an image that really
            // is 8×8.
            Texture2D texture = new Texture2D(8, 8, TextureFormat.ARGB32, false);
            HTTPRequest request = new HTTPRequest(new Uri(imageURL));

            request.Send();
            // HTTPRequest is enumerable, so this waits until the request has ended.
            yield return StartCoroutine(request);
                
            if(request.State == HTTPRequestStates.Finished)
            {
                // An unfinished state or an unsuccessful status leaves the 8×8 texture in place,
                // which leads to the failure path.
                if(request.Response.IsSuccess)
                    texture.LoadImage(request.Response.Data);
            }
                
            if (!isValidTexture(texture))
            {
                failAllPendingRequestsForURL(imageURL);
            }
            else
            {
                completeAllPendingRequestsForURL( texture, imageURL);
                texture = null;
            }
        }
        
        /// <summary>
        /// Checks for a file under persistentDataPath named after the URL's string hash code. It
        /// only tests that the file exists.
        /// </summary>
        public bool hasImageInCache( string imageURL )
        {
        	string filePath = Application.persistentDataPath + "/" + imageURL.GetHashCode();
        	
        	if ( File.Exists( filePath ) )
			    return true;
        	
        	return false;
        }
        
        /// <summary>
        /// Reads the whole file, sized by FileInfo, and decodes it into a new texture whose 4×4
        /// size LoadImage replaces with the image's own size.
        /// </summary>
        private Texture2D LoadImageFromCache( string path )
        {
			using (var readStream = new FileStream(path, FileMode.Open))
			{
				var reader = new BinaryReader(readStream);
				
				try
				{
					var fileInfo = new FileInfo(path);

					var data = reader.ReadBytes( (int)fileInfo.Length );

					var tex = new Texture2D(4, 4, TextureFormat.ARGB32, false);
					var th = tex.LoadImage (data);
					
					return tex;
				}
				finally
				{
					if (reader != null) ((IDisposable)reader).Dispose();
				}
			}
        }
        
        /// <summary>
        /// Removes the entry before calling back, so a caller that requests the same URL from
        /// inside its callback starts a new download instead of joining the finished one. Slots
        /// whose failure callback is null are skipped.
        /// </summary>
        private void failAllPendingRequestsForURL( string imageURL)
        {
            lock (this)
            {
                CachingManagerDownloadRequests currBlob = null;

                var foundBlob = this.PendingDownloadrequestsDictionary.TryGetValue(imageURL, out currBlob);
                var removed =this.PendingDownloadrequestsDictionary.Remove(imageURL);
                for (int i = 0; i < currBlob.onFailures.Count; i++)
                {
                    if (currBlob.onFailures[i] != null)
                    {
                        currBlob.onFailures[i].Invoke(currBlob.sender[i]);
                        currBlob.sender[i] = null;
                        currBlob.onCompletes[i] = null;
                        currBlob.onFailures[i] = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Every waiting caller receives the same texture object, each with the sender it
        /// registered, and the entry is removed first for the same reason as on failure.
        /// </summary>
        private void completeAllPendingRequestsForURL( Texture2D texture, string imageURL)
        {
            lock (this)
            {
                CachingManagerDownloadRequests currBlob = null;

                this.PendingDownloadrequestsDictionary.TryGetValue(imageURL, out currBlob);
                this.PendingDownloadrequestsDictionary.Remove(imageURL);
                for (int i = 0; i < currBlob.onCompletes.Count; i++)
                {
                    if (currBlob.onCompletes[i] != null)
                    {
                        currBlob.onCompletes[i].Invoke(texture, currBlob.sender[i]);
                        currBlob.sender[i] = null;
                        currBlob.onCompletes[i] = null;
                        currBlob.onFailures[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// 8×8 is the placeholder size set before the download starts.
        /// </summary>
        private bool isValidTexture(Texture2D texture)
        {
            return !(texture.width == 8 && texture.height == 8);
        }
        /// <summary>
        /// AddComponent runs Awake, which registers the new component as the shared instance.
        /// </summary>
        private static CachingManager Create()
        {
	        var go = new GameObject("CachingManager");	
	        return go.AddComponent<CachingManager>();
        }
	}

    /// <summary>
    /// Three parallel lists in which index i of each belongs to the same caller, so they are always
    /// added to and cleared together.
    /// </summary>
    public class CachingManagerDownloadRequests
    {
        public List<object> sender = new List<object>();
        public List<Action<Texture2D, object>> onCompletes = new List<Action<Texture2D, object>>();
        public List<Action<object>> onFailures = new List<Action<object>>();
    }
}
