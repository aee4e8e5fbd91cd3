// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity), a sign-in and sharing service:
// only the members the game calls. Every request answers at once and without error.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod
    {
        POST
    }

    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result);

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    /// <summary>The one answer the stand-in gives: no error, not cancelled, and a raw JSON body.</summary>
    internal class Result : ILoginResult, IGraphResult, IShareResult
    {
        public Result(string rawResult)
        {
            RawResult = rawResult;
        }

        public string Error { get { return null; } }
        public bool Cancelled { get { return false; } }
        public string RawResult { get; private set; }
    }

    public static class FB
    {
        private static int lastPostId;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            if (callback != null)
            {
                callback(new Result("{}"));
            }
        }

        /// <summary>
        /// Answers at once. A POST answers with the new object's id, as an upload to "me/photos" does;
        /// other requests answer with an empty object.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            string raw = "{}";
            if (method == HttpMethod.POST)
            {
                lastPostId++;
                raw = "{\"id\":\"" + lastPostId + "\"}";
            }
            if (callback != null)
            {
                callback(new Result(raw));
            }
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            if (callback != null)
            {
                callback(new Result("{}"));
            }
        }
    }
}
