using UnityEngine;
using System.Collections;
#if UNITY_IPHONE
#endif

/// <summary>
/// Polls the server to track whether an internet connection is available.
/// </summary>
public class ConnectivityPollManager : MonoBehaviour 
{
	private const string PING_DESTINATION = "https://game.example/ping_do_not_delete.html";
	private const float TIME_BETWEEN_PINGS = 3f;
	private const int FAILED_PINGS_DISCONNECTION_TRIGGER = 3;
	
	public static bool HasInternet { get { return _hasInternet; }}
	static bool _hasInternet = false;
	
	private bool _hasPingedDestination;
	private string _address;

	private int _failedPings = 0;
	
	#region UNity Hooks
	void Start()
	{
        StartCoroutine(CheckForConnectivityCoroutine());
	}

	#endregion

	#region Connectivity

	IEnumerator CheckForConnectivityCoroutine()
	{
		while (true)
		{
			bool isNetworkReachable = (Application.internetReachability != NetworkReachability.NotReachable);

			if (isNetworkReachable)
			{
                yield return StartCoroutine(TestConnectionCoroutine());
				// Only consecutive failures count towards a disconnection.
				if (_hasPingedDestination)
				{
					_failedPings = 0;
				}
				if (_hasPingedDestination != _hasInternet)
				{
					if (!_hasPingedDestination)
					{
						_failedPings++;
						if (_failedPings >= FAILED_PINGS_DISCONNECTION_TRIGGER)
						{
                            _hasInternet = false;
                            AVDebug.Log("INTERNET CONNECTION CHANGED?: " + _hasPingedDestination + " Sending notification");
                            GenericNotificationCenter<CoreNotificationType, CoreNotification>.Post( CoreNotificationType.ConnectivityChange, _hasPingedDestination );
						}
					}
					else
					{
                        _hasInternet = true;
                        _failedPings = 0;
                    AVDebug.Log("INTERNET CONNECTION CHANGED?: " + _hasPingedDestination + " Sending notification");
                    GenericNotificationCenter<CoreNotificationType, CoreNotification>.Post( CoreNotificationType.ConnectivityChange, _hasPingedDestination );
					}
				}
			}
			else if (_hasInternet)
			{
				_hasInternet = false;
                AVDebug.Log("INTERNET CONNECTION CHANGED?: NOT REACHABLE  Sending notification");
                GenericNotificationCenter<CoreNotificationType, CoreNotification>.Post( CoreNotificationType.ConnectivityChange, _hasInternet );
			}
			
			yield return new WaitForSeconds(TIME_BETWEEN_PINGS);
		}
	}
	
	IEnumerator TestConnectionCoroutine()
	{
		_hasPingedDestination = false;
		WWW www = new WWW(PING_DESTINATION);
		yield return www;
		if (www.error == null)
        {
			_hasPingedDestination = true;
            AVDebug.Log("SUCEED: TestConnectionCoroutine");
        }
        else
        {
            AVDebug.Log("FAC: TestConnectionCoroutine");
        }
	}
	#endregion
}
