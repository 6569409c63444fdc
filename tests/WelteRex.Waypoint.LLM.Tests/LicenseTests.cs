/*
 * Checks that the two license classes copy the native ANSI strings they are given. Each test
 * allocates unmanaged strings, passes them as sbyte pointers and frees them before reading the
 * getters, so matching values show the data was copied rather than referenced.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace WelteRex.Waypoint.LLM.Tests
{
    public class LicenseTests
    {
        [Fact]
        public unsafe void ClientLicenseCopiesSixNativeStringsAndTheFlag()
        {
            ClientLicense license = new ClientLicense();
            Func<string[]> fields = () => new[] { license.GetFulfillmentID(), license.GetEntitlementID(), license.GetProductName(), license.ExpirationDate(), license.GetVersion(), license.GetFeatureString() };
            string[] values = { "FUL-1", "ENT-2", "Waypoint", "2027-06-30", "4.2", "feature=all" };
            // A new ClientLicense returns null from all six getters before any inputs are set.
            Assert.All(fields(), Assert.Null);

            IntPtr[] native = Array.ConvertAll(values, Marshal.StringToHGlobalAnsi);
            license.SetLicenseInputs((sbyte*)native[0], (sbyte*)native[1], (sbyte*)native[2], (sbyte*)native[3], (sbyte*)native[4], (sbyte*)native[5], true);
            Array.ForEach(native, Marshal.FreeHGlobal);

            Assert.Equal(values, fields());
            // IsDisabled reports the last argument, true, given to SetLicenseInputs.
            Assert.True(license.IsDisabled());
        }

        [Fact]
        public unsafe void ReturnedLicenseCopiesFourNativeStrings()
        {
            ReturnedLicense license = new ReturnedLicense();
            string[] values = { "ACT-7", "2026-12-01", "Waypoint 4", "2027-06-30" };

            IntPtr[] native = Array.ConvertAll(values, Marshal.StringToHGlobalAnsi);
            license.Set((sbyte*)native[0], (sbyte*)native[1], (sbyte*)native[2], (sbyte*)native[3]);
            Array.ForEach(native, Marshal.FreeHGlobal);

            Assert.Equal(values, new[] { license.GetActivationID(), license.GetReturnDate(), license.GetProductInfo(), license.GetExpirationDate() });
        }
    }
}
