#if UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS)

namespace GooglePlayGames.Native
{
    using OurUtils;
    using BasicApi;

    using System;

    /// <summary>
    /// Unsupported app state client. Operations that are unsupported throw <see cref="NotImplementedException"/>.
    /// </summary>
    internal class UnsupportedAppStateClient : AppStateClient
    {
        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message)
        {
            mMessage = Misc.CheckNotNull(message);
        }

        public void LoadState(int slot, BasicApi.OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }

        public void UpdateState(int slot, byte[] data, BasicApi.OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }
    }
}

#endif
