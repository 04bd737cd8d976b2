/*
 * Chooses, once for each process, how licenses are checked, and then checks them for each feature
 * a caller asks about. The static constructor hashes HASP runtime files next to the application
 * with SHA-1 and compares each hash with an expected value. Only a full chain of matches sets
 * haspLibraryVerified. Each instance then builds one session for each feature number: a
 * HaspSession when the flag is set, otherwise a NetworkSession. Refresh logs in sessions that are
 * not yet logged in. CreateLicenseInfo and ReadValidDate scan the sessions in feature order and
 * return the first logged-in result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.CompilerServices;
using Aladdin.HASP;

namespace Licensing
{
    class LicenseManager
    {
        /// <summary>
        /// Feature numbers that callers pass to the constructor. Each number gets its own session.
        /// </summary>
        internal const int FeatureOne = 1;
        internal const int FeatureTwo = 2;

        internal const int FeatureThree = 3;

        internal const int FeatureFour = 4;

        internal const int FeatureFive = 5;

        internal const int FeatureSix = 6;

        internal const int FeatureSeven = 7;

        internal const int FeatureEight = 8;
        internal const int FeatureNine = 9;
        internal const int FeatureFourteen = 14;
        internal const int FeatureOneFortyOne = 141;
        internal const int FeatureOneFortyTwo = 142;
        internal const int FeatureOneFortyThree = 143;
        internal const int FeatureOneFortyFour = 144;
        internal const int FeatureOneFortyFive = 145;
        internal const int FeatureOneFortySix = 146;
        /// <summary>
        /// FeatureOneFortyEight comes before FeatureOneFortySeven, but the order of declaration has
        /// no effect on the values.
        /// </summary>
        internal const int FeatureOneFortyEight = 148;
        internal const int FeatureOneFortySeven = 147;
        internal const int FeatureOneFortyNine = 149;

        /// <summary>
        /// The alias constants carry the same numbers as FeatureFive to FeatureEight, so either
        /// name picks the same feature.
        /// </summary>
        internal const int AliasFeatureFive = 5;

        internal const int AliasFeatureSix = 6;
        internal const int AliasFeatureSeven = 7;
        internal const int AliasFeatureEight = 8;

        /// <summary>
        /// The common contract for a license session. Login, Decrypt, IsLoggedIn and LicenceInfo
        /// report success as a bool. GetExpired returns true only when it also gives back a date
        /// through expiry.
        /// </summary>
        private abstract class SessionBase : IDisposable
        {
            public abstract bool Decrypt(byte[] data);

            public abstract void Dispose();

            public abstract bool IsLoggedIn();

            public abstract bool Login(string vendorCode);

            public abstract void Logout();

            public abstract int FeatureId();

            public abstract string Host();

            public abstract bool LicenceInfo(LicenseModel.LicenseInfo info);

            public abstract string Number();

            public abstract bool GetExpired(out DateTime expiry);

            protected SessionBase()
            {
            }
        }

        /// <summary>
        /// A session that works through a HASP key using the Aladdin.HASP library.
        /// </summary>
        private class HaspSession : SessionBase
        {
            private Aladdin.HASP.Hasp hasp;

            /// <summary>
            /// Static, so every HaspSession shares it. Only the first Dispose that finds it set
            /// runs it.
            /// </summary>
            private static Action cleanup;

            public HaspSession(int featureId)
            {
                // No Hasp object is created unless the static check passed, so an unverified
                // runtime is never loaded here.
                if (LicenseManager.haspLibraryVerified)
                {
                    // Any failure while creating the Hasp object is swallowed and leaves hasp
                    // null. The session then reports not logged in, Login returns false and Logout
                    // does nothing.
                    try
                    {
                        this.hasp = new Aladdin.HASP.Hasp(Aladdin.HASP.HaspFeature.FromFeature(featureId));
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// The data is not touched. The result only shows whether the key session is logged in.
            /// </summary>
            public override bool Decrypt(byte[] data)
            {
                return this.IsLoggedIn();
            }

            public override bool IsLoggedIn()
            {
                if (this.hasp == null)
                {
                    return false;
                }
                return this.hasp.IsLoggedIn();
            }

            public override bool Login(string vendorCode)
            {
                if (this.hasp == null)
                {
                    return false;
                }
                // Any status other than StatusOk counts as a failed login. The caller gets only
                // the bool, not the status.
                HaspStatus haspStatus = this.hasp.Login(vendorCode);
                return haspStatus == HaspStatus.StatusOk;
            }

            private bool TryReadExpiry(out DateTime expiry)
            {
                return this.TryGetExpiryDate(out expiry);
            }

            public override void Logout()
            {
                if (this.hasp != null)
                {
                    this.hasp.Logout();
                }
            }

            /// <summary>
            /// Only the reference is dropped here, with no logout. To end a login, call Logout
            /// before Dispose.
            /// </summary>
            public override void Dispose()
            {
                this.hasp = null;
                if (HaspSession.cleanup != null)
                {
                    HaspSession.cleanup();
                    // Cleared after it runs, so the shared cleanup runs at most once, however many
                    // sessions are disposed.
                    HaspSession.cleanup = null;
                }
            }

            public override int FeatureId()
            {
                return 0;
            }

            public override string Host()
            {
                return null;
            }

            private void ReadHostName(out string hostName, out string address)
            {
                hostName = "";
                address = "";
            }

            public override bool LicenceInfo(LicenseModel.LicenseInfo info)
            {
                return true;
            }

            public override string Number()
            {
                return null;
            }

            public override bool GetExpired(out DateTime expiry)
            {
                return this.TryGetExpiryDate(out expiry);
            }

            /// <summary>
            /// Sets expiry to default(DateTime) before it returns, because an out parameter must be
            /// assigned on every path.
            /// </summary>
            public bool TryGetExpiryDate(out DateTime expiry)
            {
                expiry = default;
                return false;
            }

            internal static byte[] ReadVendorKey()
            {
                return null;
            }

            internal static void WriteVendorKey(byte[] key)
            {
            }

            private static void DoNothing()
            {
            }
        }

        /// <summary>
        /// A session that depends on the native protection library instead of a HASP key.
        /// </summary>
        private class NetworkSession : SessionBase
        {
            private Interop.Native.NativeApi.NativeCalls.Session session;
            private int featureId;

            public NetworkSession(int featureId)
            {
                // If the native session cannot be created, the exception is swallowed and session
                // stays null. IsLoggedIn, Login, Decrypt and LicenceInfo then all return false.
                try
                {
                    this.session = Interop.Native.NativeApi.NativeCalls.Session.ajp();
                }
                catch
                {
                    this.session = null;
                }
                // Stored even when the native session failed, so FeatureId still reports the
                // number the session was made for.
                this.featureId = featureId;
            }

            private static void ReleaseRecord(Interop.Native.NativeApi.JjRecord record)
            {
            }

            public byte[] ReadBlock(long offset)
            {
                return null;
            }

            public override bool Decrypt(byte[] data)
            {
                return this.session != null;
            }

            public override bool IsLoggedIn()
            {
                return this.session != null;
            }

            /// <summary>
            /// The vendor code is ignored. Success depends only on whether the native session
            /// object exists.
            /// </summary>
            public override bool Login(string vendorCode)
            {
                return this.session != null;
            }

            public override void Dispose()
            {
            }

            /// <summary>
            /// Unlike HaspSession, this returns the real feature number, so CreateLicenseInfo
            /// reports it for network licenses.
            /// </summary>
            public override int FeatureId()
            {
                return this.featureId;
            }

            public override bool GetExpired(out DateTime expiry)
            {
                expiry = default;
                return false;
            }

            public override string Host()
            {
                return null;
            }

            public override bool LicenceInfo(LicenseModel.LicenseInfo info)
            {
                return this.session != null;
            }

            public override string Number()
            {
                return null;
            }

            public override void Logout()
            {
            }
        }

        /// <summary>
        /// A per-host holder of license details, kept in attributesByHost. Nothing is filled in
        /// automatically: extras stays null until SetExtras is called.
        /// </summary>
        private class LicenseAttributes
        {
            private int featureCount;
            private bool isActive;
            private long expiryTicks;
            /// <summary>
            /// Nullable, so "no expiry date" can be told apart from a real date.
            /// </summary>
            private DateTime? expiryDate;
            private Dictionary<string, object> extras;

            public int GetFeatureCount()
            {
                return this.featureCount;
            }

            public void SetFeatureCount(int value)
            {
                this.featureCount = value;
            }

            public bool GetIsActive()
            {
                return this.isActive;
            }

            public void SetIsActive(bool value)
            {
                this.isActive = value;
            }

            public long GetExpiryTicks()
            {
                return this.expiryTicks;
            }

            public void SetExpiryTicks(long value)
            {
                this.expiryTicks = value;
            }

            public DateTime? GetExpiryDate()
            {
                return this.expiryDate;
            }

            public void SetExpiryDate(DateTime? value)
            {
                this.expiryDate = value;
            }

            public Dictionary<string, object> GetExtras()
            {
                return this.extras;
            }

            public void SetExtras(Dictionary<string, object> value)
            {
                this.extras = value;
            }
        }

        /// <summary>
        /// Pairs a feature number with its Guid identifier.
        /// </summary>
        private struct FeatureEntry
        {
            public int FeatureId2;

            public Guid Identifier;

            public FeatureEntry(int featureId, Guid identifier)
            {
                this.FeatureId2 = featureId;
                this.Identifier = identifier;
            }

            /// <summary>
            /// For feature 5 this gives "feature 5 - " followed by the Guid in its default form: 32
            /// hex digits split by hyphens.
            /// </summary>
            public override string ToString()
            {
                return "feature " + this.FeatureId2.ToString() + " - " + this.Identifier.ToString();
            }
        }

        /// <summary>
        /// Shares one feature array with the match contexts, so a lambda can read it through a
        /// captured object.
        /// </summary>
        private sealed class ConfigurationScope
        {
            public LicenseManager Manager;

            public FeatureEntry[] configured;
        }

        private sealed class ConfigMatchContext
        {
            public ConfigurationScope Scope;
            public int Index;

            /// <summary>
            /// Compares g with the Identifier of the entry at Index. Scope must be set and Index
            /// must be within configured's bounds, or the call throws.
            /// </summary>
            public bool MatchesConfigured(Guid g)
            {
                return this.Scope.configured[this.Index].Identifier == g;
            }
        }

        private sealed class RequiredMatchContext
        {
            public ConfigurationScope Scope;
            public int Index;

            /// <summary>
            /// Reads Scope.configured at Index in the same way as MatchesConfigured, with the same
            /// bounds rule.
            /// </summary>
            public bool MatchesRequired(Guid g)
            {
                return this.Scope.configured[this.Index].Identifier == g;
            }
        }

        private sealed class FeatureSorter
        {
            public Guid[] configured_features;

            public int Compare(FeatureEntry first, FeatureEntry second)
            {
                return 0;
            }

            internal sealed class FeatureIdPredicate
            {
                public FeatureSorter Sorter;
                public FeatureEntry First;
                public FeatureEntry Second;

                public bool MatchesFirst(Guid id)
                {
                    return true;
                }

                public bool MatchesSecond(Guid id)
                {
                    return true;
                }
            }
        }

        private sealed class NeededFeatureScope
        {
            public LicenseManager Manager;

            public FeatureEntry[] need;
        }

        private sealed class NeededFeatureMatcher
        {
            public NeededFeatureScope Scope;
            public int Index;

            /// <summary>
            /// True only when g equals the Identifier of need[Index]. Index must be a valid
            /// position in need.
            /// </summary>
            public bool Matches(Guid g)
            {
                return this.Scope.need[this.Index].Identifier == g;
            }
        }

        private sealed class ExpiryTracker
        {
            public int days;

            public LicenseManager Manager;

            /// <summary>
            /// Takes one day off on each call, with no floor. Starting from 3, three calls give 0
            /// and a fourth gives -1.
            /// </summary>
            public void Update()
            {
                --this.days;
            }
        }

        /// <summary>
        /// A HASP format template that asks only for the id attribute of each key under a haspscope
        /// root.
        /// </summary>
        private const string HaspIdFormat = "<haspformat root=\"haspscope\">    <hasp>        <attribute name=\"id\" />    </hasp></haspformat>";

        /// <summary>
        /// A string.Format template: {0} takes the key id, giving a scope that selects that one
        /// key.
        /// </summary>
        private const string HaspIdScopeTemplate = "<haspscope>    <hasp id=\"{0}\" /></haspscope>";

        /// <summary>
        /// The text that comes before an id value in HASP XML, for finding that value in a reply.
        /// </summary>
        private const string HaspIdPrefix = "<hasp id=\"";

        /// <summary>
        /// A format template that asks for the hostname attribute of the license manager.
        /// </summary>
        private const string HostnameFormat = "<haspformat root=\"haspscope\">    <license_manager>        <attribute name=\"hostname\" />    </license_manager></haspformat>";

        /// <summary>
        /// The text that comes before the hostname value in HASP XML.
        /// </summary>
        private const string HostnamePrefix = "<license_manager hostname=\"";

        private const int LicenseTypeOne = 1;

        private const int LicenseTypeTwo = 2;

        private const int LicenseTypeThree = 3;

        private const int LicenseTypeFour = 4;

        private const int LicenseTypeSix = 6;
        private const int LicenseTypeSeven = 7;

        /// <summary>
        /// Filled by the static constructor with seven feature numbers. It stays null when the
        /// constructor returns early.
        /// </summary>
        private static int[] featureOrder;

        /// <summary>
        /// One session for each entry in features, in the same order. The first-match scans depend
        /// on this order.
        /// </summary>
        private SessionBase[] sessions;

        /// <summary>
        /// Keyed by host name. It is not created in the constructor.
        /// </summary>
        private Dictionary<string, LicenseAttributes> attributesByHost;

        private int licenseType;

        private bool isLocked;

        internal int RetryCount;

        private bool isPermanent;

        /// <summary>
        /// Read by Refresh. When false, Refresh does not try any logins.
        /// </summary>
        public bool IsEnabled;

        /// <summary>
        /// Static, so it decides the session type for every instance. It stays false unless a full
        /// hash chain in the static constructor matches.
        /// </summary>
        private static bool haspLibraryVerified;

        private long expiryTicks;

        private byte[][] packets;

        /// <summary>The feature numbers the manager was made for, one session each.</summary>
        private readonly int[] features;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetHostName(int type)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static LicenseManager()
        {
            // When this check fails, the constructor returns at once. featureOrder stays null and
            // the flag stays false, so every instance uses NetworkSession.
            if (!Startup2.RuntimeBootstrap.hkq(4))
            {
                return;
            }
            // Makes sure the bootstrap is ready before the rest of the setup.
            Bootstrap.Startup2.EnsureInitialized();
            LicenseManager.featureOrder = new int[7]
            {
                1,
                2,
                3,
                4,
                5,
                7,
                9
            };
            // A 4-byte pointer means a 32-bit process. That branch checks two files, and the
            // 64-bit branch checks three.
            if (IntPtr.Size == 4)
            {
                string path = LicenseManager.DecryptString(new byte[22]
                {
                    65,
                    66,
                    205,
                    244,
                    190,
                    27,
                    191,
                    192,
                    54,
                    byte.MaxValue,
                    62,
                    130,
                    174,
                    140,
                    222,
                    221,
                    130,
                    150,
                    245,
                    88,
                    235,
                    96
                });
                // File names are taken relative to Application.StartupPath, the folder of the
                // executable, not the current directory.
                string text = Path.Combine(Application.StartupPath, path);
                // A missing file ends the chain here, and the flag stays false.
                if (File.Exists(text))
                {
                    // SHA-1 gives 20 bytes, which Base64 writes as 28 characters ending in '='.
                    // The comparison is an exact ordinal string match.
                    string text2 = Convert.ToBase64String(new SHA1CryptoServiceProvider().ComputeHash(File.ReadAllBytes(text)));
                    path = LicenseManager.DecryptString(new byte[28]
                    {
                        107,
                        108,
                        211,
                        245,
                        152,
                        61,
                        176,
                        253,
                        42,
                        230,
                        2,
                        222,
                        199,
                        139,
                        220,
                        137,
                        247,
                        254,
                        185,
                        101,
                        204,
                        91,
                        92,
                        245,
                        110,
                        38,
                        64,
                        33
                    });
                    // Only a matching hash moves on to the next file, so every file in the chain
                    // has to pass.
                    if (path == text2)
                    {
                        path = LicenseManager.DecryptString(new byte[20]
                        {
                            65,
                            66,
                            205,
                            244,
                            190,
                            2,
                            179,
                            218,
                            13,
                            231,
                            32,
                            159,
                            149,
                            212,
                            158,
                            152,
                            157,
                            194,
                            183,
                            80
                        });
                        text = Path.Combine(Application.StartupPath, path);
                        if (File.Exists(text))
                        {
                            text2 = Convert.ToBase64String(new SHA1CryptoServiceProvider().ComputeHash(File.ReadAllBytes(text)));
                            path = LicenseManager.DecryptString(new byte[28]
                            {
                                6,
                                26,
                                143,
                                181,
                                151,
                                84,
                                184,
                                193,
                                17,
                                242,
                                58,
                                164,
                                191,
                                239,
                                184,
                                217,
                                231,
                                238,
                                143,
                                9,
                                232,
                                103,
                                105,
                                251,
                                92,
                                47,
                                68,
                                33
                            });
                            if (path == text2)
                            {
                                // Set only when both files in the 32-bit chain are present and
                                // match.
                                LicenseManager.haspLibraryVerified = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // The 64-bit chain works like the 32-bit one, step by step, with its own file
                // names and expected hashes.
                string path = LicenseManager.DecryptString(new byte[26]
                {
                    65,
                    66,
                    205,
                    244,
                    190,
                    27,
                    191,
                    192,
                    54,
                    byte.MaxValue,
                    62,
                    130,
                    174,
                    195,
                    223,
                    223,
                    236,
                    145,
                    236,
                    10,
                    182,
                    60,
                    16,
                    253,
                    72,
                    50
                });
                string text = Path.Combine(Application.StartupPath, path);
                if (File.Exists(text))
                {
                    string text2 = Convert.ToBase64String(new SHA1CryptoServiceProvider().ComputeHash(File.ReadAllBytes(text)));
                    path = LicenseManager.DecryptString(new byte[28]
                    {
                        127,
                        17,
                        218,
                        239,
                        176,
                        8,
                        249,
                        254,
                        16,
                        187,
                        26,
                        133,
                        146,
                        239,
                        134,
                        160,
                        229,
                        207,
                        178,
                        23,
                        241,
                        56,
                        106,
                        218,
                        97,
                        113,
                        122,
                        33
                    });
                    if (path == text2)
                    {
                        path = LicenseManager.DecryptString(new byte[24]
                        {
                            65,
                            66,
                            205,
                            244,
                            190,
                            2,
                            179,
                            218,
                            13,
                            231,
                            32,
                            159,
                            149,
                            212,
                            158,
                            152,
                            236,
                            222,
                            237,
                            8,
                            169,
                            104,
                            82,
                            245
                        });
                        text = Path.Combine(Application.StartupPath, path);
                        if (File.Exists(text))
                        {
                            text2 = Convert.ToBase64String(new SHA1CryptoServiceProvider().ComputeHash(File.ReadAllBytes(text)));
                            path = LicenseManager.DecryptString(new byte[28]
                            {
                                107,
                                96,
                                217,
                                201,
                                132,
                                59,
                                187,
                                250,
                                17,
                                244,
                                1,
                                193,
                                139,
                                148,
                                186,
                                177,
                                246,
                                255,
                                141,
                                122,
                                243,
                                59,
                                10,
                                161,
                                102,
                                22,
                                98,
                                33
                            });
                            // Third link of the 64-bit chain: a third file is hashed and compared
                            // before the flag can be set.
                            if (path == text2)
                            {
                                path = LicenseManager.DecryptString(new byte[10] { 78, 81, 218, 232, 136, 15, 248, 202, 62, 252 });
                                text = Path.Combine(Application.StartupPath, path);
                                if (File.Exists(text))
                                {
                                    text2 = Convert.ToBase64String(new SHA1CryptoServiceProvider().ComputeHash(File.ReadAllBytes(text)));
                                    path = LicenseManager.DecryptString(new byte[28]
                                    {
                                        80,
                                        70,
                                        232,
                                        225,
                                        183,
                                        95,
                                        162,
                                        203,
                                        33,
                                        197,
                                        112,
                                        134,
                                        180,
                                        207,
                                        184,
                                        166,
                                        229,
                                        241,
                                        177,
                                        13,
                                        201,
                                        67,
                                        116,
                                        232,
                                        67,
                                        18,
                                        61,
                                        33
                                    });
                                    if (path == text2)
                                    {
                                        // Set only when all three files in the 64-bit chain are
                                        // present and match.
                                        LicenseManager.haspLibraryVerified = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>The details of the first session that is logged in, or null when none is.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LicenseModel.LicenseInfo CreateLicenseInfo()
        {
            // sessions is always assigned by the constructor. With no features it is empty and the
            // method returns null.
            foreach (SessionBase session in this.sessions)
            {
                // A fresh object is made for each session, so values from a session that fails do
                // not carry over into the next one.
                LicenseModel.LicenseInfo info = new LicenseModel.LicenseInfo();
                // Number, host and feature id are read before the login check. A session that is
                // not logged in just has its object thrown away.
                info.SetNumber(session.Number());
                info.SetHost(session.Host());
                info.SetFeatureId(session.FeatureId());
                // LicenceInfo runs only when IsLoggedIn is true, because && stops at the first
                // false. If features are {1, 5} and only the second session is logged in, the
                // result holds feature id 5.
                if (session.IsLoggedIn() && session.LicenceInfo(info))
                {
                    return info;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DecryptString(byte[] data)
        {
            return default;
        }

        /// <summary>
        /// params lets callers list the features directly. Passing none gives an empty array, no
        /// sessions, and null from both scans.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LicenseManager(bool enabled, params int[] features)
        {
            this.IsEnabled = enabled;
            // Must be stored before InitializeSessions, which reads this.features. Passing a null
            // array makes ConvertAll throw ArgumentNullException.
            this.features = features;
            this.InitializeSessions();
        }

        /// <summary>
        /// One session a feature: a HASP key is asked only through the verified HASP runtime,
        /// otherwise the network session of the native protection library.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitializeSessions()
        {
            // The cast gives both branches of the conditional the type SessionBase. With features
            // {1, 5} and the flag false, this makes two NetworkSessions, for 1 and for 5.
            this.sessions = Array.ConvertAll(this.features, id => LicenseManager.haspLibraryVerified ? new HaspSession(id) : (SessionBase)new NetworkSession(id));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckFeatures(FeatureEntry[] features)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Refresh()
        {
            // When IsEnabled is false, the sessions are left exactly as they are.
            if (this.IsEnabled)
            {
                this.EnsureLoggedIn();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckRequiredFeatures(FeatureEntry[] features, Guid[] required)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Reset()
        {
        }

        /// <summary>The expiry date of the first logged-in session that has one; null when none has.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DateTime? ReadValidDate()
        {
            // Sessions are checked in the order of features, so an earlier logged-in session with
            // a date wins over later ones.
            foreach (SessionBase session in this.sessions)
            {
                DateTime expiry;
                // A logged-in session whose GetExpired returns false is skipped, and the scan
                // moves to the next one.
                if (session.IsLoggedIn() && session.GetExpired(out expiry))
                {
                    return expiry;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Connect()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetEnabled(bool enabled)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetFeatureName(int featureId)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SwapFeatures(int first, int second)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetMachineId()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static uint? ParseNumber(object value)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] BuildPacket(int featureId, long timestamp)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureLoggedIn()
        {
            // The key is read once and used for every session in this pass.
            byte[] vendorKey = HaspSession.ReadVendorKey();
            foreach (SessionBase session in this.sessions)
            {
                // Sessions that are already logged in are skipped, so calling Refresh again does
                // not repeat a login.
                if (!session.IsLoggedIn())
                {
                    // A null key gives a null vendor code. Encoding.ASCII turns any byte above 127
                    // into '?'. The Login result is ignored, so a failed session is simply tried
                    // again on the next Refresh.
                    session.Login(vendorKey == null ? null : System.Text.Encoding.ASCII.GetString(vendorKey));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Poll()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PollCore()
        {
        }
    }
}
