using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class RemoteManager : SingletonMonoBehaviour<RemoteManager>
{
    public Dictionary<string, string> downloadedUris;

    public Dictionary<string, List<Action<string>>> requestUris;

    public void GetRemoteInfo(string uri, Action<string> callback)
    {
        // The callback is not passed to the coroutine, so this method never invokes it.
        base.StartCoroutine(this.GetRemoteEnumerator(uri));
    }

    private IEnumerator GetRemoteEnumerator(string uri)
    {
        return null;
    }
}
