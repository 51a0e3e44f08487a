/*
 * Keeps its object alive across scene loads, starts Upsight with the Android token and secret, and
 * reports an app open at launch and on every resume.
 */
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
  public string androidAppToken;
  public string androidAppSecret;
  public string iosAppToken;
  public string iosAppSecret;
	
	void Start()
	{
    DontDestroyOnLoad(gameObject);

    Upsight.init(androidAppToken, androidAppSecret);
    Upsight.requestAppOpen();
	}

  public void SendContentRequest( string placement ) 
  {
    Upsight.sendContentRequest( placement );
    Debug.Log ("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);
  }

  void OnApplicationPause(bool pauseStatus)
  {
    // if application got restored
    if (!pauseStatus) 
    {
      Upsight.requestAppOpen();
    }
  }

  void Update()
  {
  }
}
