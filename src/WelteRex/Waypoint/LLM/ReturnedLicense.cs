/*
 * Stores one returned-license record. Set copies four native byte strings into managed strings,
 * and the getters hand them back; before Set runs, each getter returns null.
 */
namespace WelteRex.Waypoint.LLM
{
    public class ReturnedLicense
    {

        string mActivationId, mReturnDate, mProductInfo, mExpirationDate;

        public string GetActivationID()
        {
            return mActivationId;
        }

        public string GetReturnDate()
        {
            return mReturnDate;
        }

        public string GetProductInfo()
        {
            return mProductInfo;
        }

        public string GetExpirationDate()
        {
            return mExpirationDate;
        }

        /// <summary>
        /// Each argument must be a null-terminated byte string decoded with the default ANSI code
        /// page. The copies remain valid after the native memory is released.
        /// </summary>
        public unsafe void Set(sbyte* activationId_, sbyte* returnDate_, sbyte* productInfo_, sbyte* expirationDate_)
        {
            mActivationId = new string(activationId_);
            mReturnDate = new string(returnDate_);
            mProductInfo = new string(productInfo_);
            mExpirationDate = new string(expirationDate_);
        }
    }
}
