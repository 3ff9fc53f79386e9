// Stand-in for the AWS SDK for Unity: region, Unity attachment and the service result/callback types.
using UnityEngine;

namespace Amazon
{
    public class RegionEndpoint
    {
        public static readonly RegionEndpoint SAEast1 = new RegionEndpoint();

        private RegionEndpoint()
        {
        }
    }

    public static class UnityInitializer
    {
        internal static GameObject AttachedTo { get; private set; }

        /// <summary>
        /// Only records the object in this stub, while the SDK's version sets up its Unity helpers
        /// on it.
        /// </summary>
        public static void AttachToGameObject(GameObject gameObject)
        {
            AttachedTo = gameObject;
        }
    }
}

namespace Amazon.Runtime
{
    public class AmazonServiceResult<TRequest, TResponse>
    {
        public TRequest Request { get; set; }
        public TResponse Response { get; set; }
        public System.Exception Exception { get; set; }
    }

    public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);
}
