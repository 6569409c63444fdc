/*
 * Holds one license record as managed strings. SetLicenseInputs copies six native byte strings and
 * a disabled flag into fields, and the getters return them unchanged. Until SetLicenseInputs runs,
 * every string getter returns null and IsDisabled returns false.
 */
using System.Linq;
using System.Runtime.InteropServices;

namespace WelteRex.Waypoint.LLM
{
    public class ClientLicense 
    {

        string mFulfillmentID, mEntitlementID, mProductName, mExpirationDate, mVersion, mFeatureString;
        bool mIsDisabled;

        public string GetFulfillmentID()
        {
            return mFulfillmentID;
        }

        public string GetEntitlementID()
        {
            return mEntitlementID;
        }

        public string GetProductName()
        {
            return mProductName;
        }

        public string ExpirationDate()
        {
            return mExpirationDate;
        }

        public string GetVersion()
        {
            return mVersion;
        }

        public string GetFeatureString()
        {
            return mFeatureString;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDisabled()
        {
            //Marshal from byte to bool (telling the compiler it's a byte to bool)
            return mIsDisabled;
        }

        /// <summary>
        /// Each pointer must reference a null-terminated byte string, decoded with the system
        /// default ANSI code page. new string copies the bytes, so the native buffers may be freed
        /// once this returns. The flag arrives as a single byte.
        /// </summary>
        public unsafe void SetLicenseInputs(sbyte* szFulfillmentID, sbyte* szEntitlementID, sbyte* szProductName, sbyte* szExpirationDate, sbyte* szVersion, sbyte* szFeatures, [MarshalAs(UnmanagedType.U1)] bool IsDisabled)
        {
            mFulfillmentID = new string(szFulfillmentID);
            mEntitlementID = new string(szEntitlementID);
            mProductName = new string(szProductName);
            mExpirationDate = new string(szExpirationDate);
            mVersion = new string(szVersion);
            mFeatureString = new string(szFeatures);

            this.mIsDisabled = IsDisabled;

        }

    }

}
