/*
 * Gives callers one polled 0..1 progress value, whether an asset bundle loads from a file through
 * an AssetBundleCreateRequest or downloads through a UnityWebRequest. Each subclass reads the
 * wrapped request's own progress property on every call.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace LORDAVIO.AssetBundles.API
{
    public abstract class Progress
    {
        /// <summary>
        /// Return load progress in range 0..1
        /// </summary>
        /// <returns>Progress 0..1</returns>
        public abstract float GetProgress();
    }

    public class LoadFileProgress : Progress
    {
        private AssetBundleCreateRequest _r;
        public LoadFileProgress(AssetBundleCreateRequest r)
        {
            _r = r;
        }

        public override float GetProgress()
        {
            return _r.progress;
        }
    }

    public class DownloadProgress : Progress
    {
        private UnityWebRequest _wr;
        public DownloadProgress(UnityWebRequest wr)
        {
            _wr = wr;
        }

        public override float GetProgress()
        {
            return _wr.downloadProgress;
        }
    }
}
