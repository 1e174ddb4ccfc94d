/*
 * Downloads text by uri with a coroutine, caching successful bodies and sharing one request among
 * concurrent callers. GetRemoteInfo must run first for a uri, since it creates both dictionaries
 * and the waiting list that the coroutine reads.
 */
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
        downloadedUris ??= new Dictionary<string, string>();
        requestUris ??= new Dictionary<string, List<Action<string>>>();

        // A downloaded uri answers from the cache; one already requested queues the callback.
        if (downloadedUris.TryGetValue(uri, out string cached))
        {
            callback?.Invoke(cached);
            return;
        }
        if (requestUris.TryGetValue(uri, out List<Action<string>> waiting))
        {
            waiting.Add(callback);
            return;
        }

        requestUris[uri] = new List<Action<string>> { callback };
        base.StartCoroutine(this.GetRemoteEnumerator(uri));
    }

    private IEnumerator GetRemoteEnumerator(string uri)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(uri))
        {
            yield return request.SendWebRequest();

            // A failed request is not cached, so a later call asks again.
            string text = request.result == UnityWebRequest.Result.Success ? request.downloadHandler.text : null;
            if (text != null)
                downloadedUris[uri] = text;

            // The list is removed before the callbacks run. A callback that asks for the same uri
            // again therefore hits the cache or starts a new request instead of joining a finished
            // one.
            List<Action<string>> callbacks = requestUris[uri];
            requestUris.Remove(uri);
            // On failure every waiting callback receives null.
            callbacks.ForEach(x => x?.Invoke(text));
        }
    }
}
