/*
 * Shares a game screenshot through the Facebook SDK. OnClickShare runs FacebookShare, which
 * captures the screen to Share.png, loads it into the texture field and opens the share input UI,
 * or shares a plain link when no image loads. Share initializes the SDK, logs in with publish
 * permission if needed, uploads that texture with the given text to the user's photos, and opens
 * the reward UI on success; each error or cancel ends in Close. Share needs FacebookShare to have
 * filled the texture first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System;
using System.IO;
using EvtaRio.Library;
using Pet.Data;
using Pet.UI;
using Pet.State;
using Newtonsoft.Json;

public class ShareTool : MonoBehaviour
{
    public class PhotoInfo
    {
        public string source;
        public int width;
        public int height;
    }
    public class Photos
    {
        public PhotoInfo[] images;
    }

    public class UploadID
    {
        public string id;
    }

    /// <summary>
    /// Each Awake overwrites this, so the last ShareTool to wake is the one reached through
    /// Instance.
    /// </summary>
    public static ShareTool Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Written by FacebookShare and encoded to PNG by Share, so it must be loaded before Share
    /// runs.
    /// </summary>
    private Texture2D texture;

    /// <summary>
    /// 開始分享
    /// </summary>
    public void Share(string text)
    {
        FacebookDelegate<IShareResult> shareComplete = delegate (IShareResult result) {
            Close();
        };

        FacebookDelegate<IGraphResult> photoInfoComplete = delegate (IGraphResult result) {
            if (result != null)
            {
                if (!string.IsNullOrEmpty(result.Error) || result.Cancelled)
                {
                    Close();
                    return;
                }
            }

            Photos photos = JsonConvert.DeserializeObject<Photos>(result.RawResult);
            Uri contentURL = new Uri(photos.images[0].source);
            Uri uri = new Uri("http://share.example/PetShare.html" + "?img=" + photos.images[0].source);
            FB.ShareLink(uri, StaticBase<int,LocalizedTextData,LocalizedTextDataManager>.Instance.Find(130001).Text, StaticBase<int, LocalizedTextData, LocalizedTextDataManager>.Instance.Find(130002).Text, contentURL, shareComplete);
        };

        FacebookDelegate<IGraphResult> photoComplete = delegate (IGraphResult result) {
            // A null result skips the error check and is treated as success.
            if (result != null)
            {
                if (!string.IsNullOrEmpty(result.Error) || result.Cancelled)
                {
                    Close();
                    return;
                }
            }

            // Reached only after an upload that reported no error and no cancel.
            GameStateService.ToRewardUI(1);
            Close();
        };
        // The init callback passes null when a user is already logged in, so null here means go
        // straight to the upload.
        FacebookDelegate<ILoginResult> loginComplete = delegate (ILoginResult result) {
            if (result != null)
            {
                if (!string.IsNullOrEmpty(result.Error) || result.Cancelled)
                {
                    Close();
                    return;
                }
            }

            byte[] bytes = texture.EncodeToPNG();

            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", bytes, "Share.png");
            wwwForm.AddField("name", text);
            FB.API("me/photos", HttpMethod.POST, photoComplete, wwwForm);
        };

        // Runs once the SDK is ready and asks for publish_actions only when no user is logged in.
        InitDelegate callback = delegate () {
            if (!FB.IsLoggedIn)
            {
                List<string> list = new List<string>();
                list.Add("publish_actions");
                FB.LogInWithPublishPermissions(list, loginComplete);
            }
            else
            {
                loginComplete(null);
            }
        };

        // FB.Init runs only the first time; later shares go straight to the callback.
        if (!FB.IsInitialized)
        {
            FB.Init(callback);
        }
        else
        {
            callback();
        }

    }
    public void OnClickShare()
    {
        StartCoroutine(FacebookShare(true));
    }

    // 關閉
    public void Close()
    {
        LoadingUI.Disable();
    }
    // 截圖然後拿到路徑做分享
    IEnumerator FacebookShare(bool permission)
    {

        string filename = "Share.png";
        // 刪除之前的圖片
        if (File.Exists(Application.persistentDataPath + "/" + filename))
        {
            File.Delete(Application.persistentDataPath + "/" + filename);
        }

        if (permission)
        {
            // 截圖
            Application.CaptureScreenshot(filename);
            // CaptureScreenshot is given only the file name; the loop then looks for the file
            // under persistentDataPath.
            filename = Application.persistentDataPath + "/" + filename;
            // Polls once per frame for up to 300 frames; if the file never appears, the load below
            // reports an error and the link-only share is used.
            int max = 300, now = 0;
            while (!File.Exists(filename))
            {
                if (now >= max)
                    break;
                now++;
                yield return null;
            }
        }

        FacebookDelegate<IShareResult> shareComplete = delegate (IShareResult result) {
            Close();
        };

        // The texture of an earlier share is released before it is replaced.
        if (texture != null)
        {
            Destroy(texture);
        }

        // Reads the file through a file URL; the yield waits until the read has finished.
        WWW loadedImage = new WWW("file:///" + filename);
        yield return loadedImage;

        // A file that cannot be read gives an error, and a placeholder texture rather than null.
        texture = string.IsNullOrEmpty(loadedImage.error) ? loadedImage.texture : null;
        loadedImage.Dispose();
        // Without an image, the link is shared with two localized texts and no picture.
        if (texture == null)
        {
            Uri uri = new Uri("http://share.example/PetShare.html");
            FB.ShareLink(uri, StaticBase<int,LocalizedTextData,LocalizedTextDataManager>.Instance.Find(130001).Text, StaticBase<int, LocalizedTextData, LocalizedTextDataManager>.Instance.Find(130002).Text, callback: shareComplete);
        }
        else
        {
            // With an image loaded, the share input UI opens and the texture stays in the field
            // for Share.
            GameStateService.ToShareUI();
        }
    }
}
