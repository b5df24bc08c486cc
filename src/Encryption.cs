/*
 * Turns text into Base64 ciphertext and back using a key string that is stretched or hashed into
 * fixed-length key bytes, and offers a per-machine key taken from the Windows domain, workgroup or
 * computer name. Encrypt and Decrypt convert between text and bytes and call EncryptBytes or
 * DecryptBytes. Those pick an algorithm, derive key bytes with DeriveKeyBytes and push the data
 * through ApplyTransform. GetSecretKey queries the join information once for the domain and once
 * for the workgroup, then falls back to the computer name. The class keeps no state between calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace WorldWeatherLite
{
    /// <summary>
    /// 加解密问题
    /// </summary>
    public partial class Encryption
    {
        /// <summary>
        /// 加密算法
        /// </summary>
        public enum EncryptionType
        {
            /// <summary>
            /// 高级加密标准算法
            /// </summary>
            AES,
            /// <summary>
            /// 数据加密标准算法
            /// </summary>
            DES,
            /// <summary>
            /// 可以认为是DES的加强版
            /// </summary>
            TripleDES,
            /// <summary>
            /// 可以认为是DES的另外一种加强版
            /// </summary>
            RC2,
            /// <summary>
            /// Rijndael算法
            /// </summary>
            Rijndael
        }

        /// <summary>
        /// With a null server name the call asks about the local computer; on success it returns 0
        /// and hands back a buffer that the caller must release with NetApiBufferFree.
        /// </summary>
        [DllImport("netapi32.dll", EntryPoint = "NetGetJoinInformation", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int NetGetJoinInformation(string serverName, out IntPtr nameBuffer, out JoinNameKind status);
        [DllImport("netapi32.dll", EntryPoint = "NetApiBufferFree", SetLastError = true)]
        internal static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// 获取密钥
        /// </summary>
        /// <param name="key">密钥</param>
        /// <param name="secretLength">密钥长度 - 1,64 DES 2,128其他</param>
        internal byte[] DeriveKeyBytes(string key, int secretLength, bool useHash)
        {
            // Null or empty keys give an empty array, which the algorithm constructors then
            // receive as the key.
            if (string.IsNullOrEmpty(key))
            {
                return new byte[0];
            }

            // Doubles the key until it has at least secretLength/8 characters; for "abc" and 128
            // bits it grows 3, 6, 12, 24 and the next step keeps "abcabcabcabcabca".
            while (key.Length < secretLength / 8)
            {
                key += key;
            }
            // One byte per character; ASCII encoding turns any non-ASCII character into '?', so
            // different keys can map to the same bytes.
            byte[] keyBytes = Encoding.ASCII.GetBytes(key.Substring(0, secretLength / 8));
            if (useHash)
            {
                // MD5 always yields 16 bytes, so the resize keeps all 16 for 128 bits and cuts to
                // the first 8 for DES's 64 bits.
                keyBytes = new MD5CryptoServiceProvider().ComputeHash(keyBytes);
                Array.Resize(ref keyBytes, secretLength / 8);
            }
            return keyBytes;
        }

        /// <summary>
        /// 内部转换数据
        /// </summary>
        internal byte[] ApplyTransform(byte[] bytes, ICryptoTransform transform)
        {
            // Writing through a CryptoStream into memory gathers the whole output before it is
            // copied into an exactly sized array.
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
            cryptoStream.Write(bytes, 0, bytes.Length);
            // Needed so the final block, padding included, is produced; without it the output
            // would be short by its last block.
            cryptoStream.FlushFinalBlock();
            // Rewinds so the read starts at the first byte of the transformed data.
            memoryStream.Position = 0L;
            byte[] result = new byte[Convert.ToInt32(memoryStream.Length)];
            memoryStream.Read(result, 0, result.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return result;
        }

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="bytes">待加密的数据</param>
        /// <param name="key">密钥</param>
        /// <param name="encryptionType">加密算法</param>
        /// <param name="useHash">32位加密</param>
        internal byte[] EncryptBytes(byte[] bytes, string key, EncryptionType encryptionType, bool useHash)
        {
            ICryptoTransform transform;
            byte[] result;

            // Any exception from key setup or the transform is caught, and the caller receives an
            // empty array.
            try
            {
                switch (encryptionType)
                {
                    case EncryptionType.AES:
                        byte[] aesKey = DeriveKeyBytes(key, 128, useHash);
                        // The derived bytes serve as both key and IV, so decryption must derive
                        // exactly the same bytes from the same key string and flag.
                        transform = new AesManaged().CreateEncryptor(aesKey, aesKey);
                        break;
                    case EncryptionType.DES:
                        // DES is the only case that asks for 64 bits, meaning 8 key bytes.
                        byte[] desKey = DeriveKeyBytes(key, 64, useHash);
                        transform = new DESCryptoServiceProvider().CreateEncryptor(desKey, desKey);
                        break;
                    case EncryptionType.TripleDES:
                        // Sixteen bytes give TripleDES its two-key form.
                        byte[] tripleDesKey = DeriveKeyBytes(key, 128, useHash);
                        transform = new TripleDESCryptoServiceProvider().CreateEncryptor(tripleDesKey, tripleDesKey);
                        break;
                    case EncryptionType.RC2:
                        byte[] rc2Key = DeriveKeyBytes(key, 128, useHash);
                        transform = new RC2CryptoServiceProvider().CreateEncryptor(rc2Key, rc2Key);
                        break;
                    // Covers Rijndael and any enum value outside the named members.
                    default:
                        byte[] rijndaelKey = DeriveKeyBytes(key, 128, useHash);
                        transform = new RijndaelManaged().CreateEncryptor(rijndaelKey, rijndaelKey);
                        break;
                }
                result = ApplyTransform(bytes, transform);
            }
            catch
            {
                result = new byte[0];
            }
            return result;
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="bytes">待解密的数据</param>
        /// <param name="key">密钥</param>
        /// <param name="encryptionType">加密算法</param>
        /// <param name="useHash">32位加密</param>
        internal byte[] DecryptBytes(byte[] bytes, string key, EncryptionType encryptionType, bool useHash)
        {
            ICryptoTransform transform;
            byte[] result;

            try
            {
                // The cases mirror EncryptBytes exactly; the algorithm, key string and useHash
                // must match those used for encryption.
                switch (encryptionType)
                {
                    case EncryptionType.AES:
                        byte[] aesKey = DeriveKeyBytes(key, 128, useHash);
                        transform = new AesManaged().CreateDecryptor(aesKey, aesKey);
                        break;
                    case EncryptionType.DES:
                        byte[] desKey = DeriveKeyBytes(key, 64, useHash);
                        transform = new DESCryptoServiceProvider().CreateDecryptor(desKey, desKey);
                        break;
                    case EncryptionType.TripleDES:
                        byte[] tripleDesKey = DeriveKeyBytes(key, 128, useHash);
                        transform = new TripleDESCryptoServiceProvider().CreateDecryptor(tripleDesKey, tripleDesKey);
                        break;
                    case EncryptionType.RC2:
                        byte[] rc2Key = DeriveKeyBytes(key, 128, useHash);
                        transform = new RC2CryptoServiceProvider().CreateDecryptor(rc2Key, rc2Key);
                        break;
                    default:
                        byte[] rijndaelKey = DeriveKeyBytes(key, 128, useHash);
                        transform = new RijndaelManaged().CreateDecryptor(rijndaelKey, rijndaelKey);
                        break;
                }
                result = ApplyTransform(bytes, transform);
            }
            catch
            {
                // A wrong key or damaged ciphertext usually fails at the padding check in
                // FlushFinalBlock and ends here with an empty array.
                result = new byte[0];
            }
            return result;
        }

        /// <summary>
        /// 获取域名
        /// </summary>
        internal string GetDomainName()
        {
            return GetJoinName(JoinNameKind.DomainName);
        }

        /// <summary>
        /// 获取工作组名
        /// </summary>
        internal string GetWorkgroupName()
        {
            return GetJoinName(JoinNameKind.WorkgroupName);
        }

        /// <summary>
        /// 获取加入的域或工作组名称
        /// </summary>
        internal string GetJoinName(JoinNameKind kind)
        {
            string name = null;
            IntPtr buffer = IntPtr.Zero;
            try
            {
                JoinNameKind status;
                // The status says whether the machine is joined to a domain or a workgroup, and
                // the buffer holds that name.
                int code = NetGetJoinInformation(null, out buffer, out status);
                // The name is kept only when the join kind matches the one asked for, so a
                // workgroup machine returns null for the domain query.
                if (code == 0 && status == kind)
                {
                    name = Marshal.PtrToStringAuto(buffer);
                }
            }
            finally
            {
                // The buffer is freed even if the call or the string conversion throws.
                if (buffer != IntPtr.Zero)
                {
                    NetApiBufferFree(buffer);
                }
            }
            return name;
        }

        /// <summary>
        /// 获取计算机名
        /// </summary>
        internal string GetMachineName()
        {
            return Environment.MachineName;
        }

        #region 公有函数
        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="text">待加密文本</param>
        /// <param name="password">密码</param>
        /// <param name="type">加密类型</param>
        /// <param name="useHash">32位加密</param>
        /// <returns></returns>
        public string Encrypt(string text, string password, EncryptionType type = EncryptionType.Rijndael, bool useHash = true)
        {
            // If EncryptBytes fails, its empty array encodes to an empty string, which the caller
            // cannot tell apart from an empty input.
            return Convert.ToBase64String(EncryptBytes(Encoding.UTF8.GetBytes(text), password, type, useHash));
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="text">待解密文本</param>
        /// <param name="password">密码</param>
        /// <param name="type">加密类型</param>
        /// <param name="useHash">32位加密</param>
        /// <returns></returns>
        public string Decrypt(string text, string password, EncryptionType type = EncryptionType.Rijndael, bool useHash = true)
        {
            // Invalid Base64 throws here, outside DecryptBytes' catch, while a decryption failure
            // instead gives an empty string.
            return Encoding.UTF8.GetString(DecryptBytes(Convert.FromBase64String(text), password, type, useHash));
        }

        /// <summary>
        /// 获取本机密钥（域名、工作组名或计算机名）
        /// </summary>
        /// <returns></returns>
        public string GetSecretKey()
        {
            // Each name lookup calls NetGetJoinInformation separately.
            string domainName = GetDomainName();
            string workgroupName = GetWorkgroupName();
            string machineName = GetMachineName();
            // Precedence is domain, then workgroup, then computer name; for example, no domain and
            // workgroup "WORKGROUP" return "workgroup".
            if (string.IsNullOrEmpty(domainName))
            {
                if (string.IsNullOrEmpty(workgroupName))
                {
                    // Lowercasing uses the current culture, so the same name should give the same
                    // key only under matching culture settings.
                    return machineName.ToLower();
                }
                return workgroupName.ToLower();
            }
            return domainName.ToLower();
        }
        #endregion
    }
}
