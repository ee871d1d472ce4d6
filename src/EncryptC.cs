using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace EncryptSystem {
	/// <summary>
	/// Saved values in PlayerPrefs, encrypted with AES under a key made from secKey; each value has its own IV.
	/// </summary>
	public static class EncryptC {
		public static string SecKey () {
			return "StepMonsterSaveKey";
		}

		public static bool HasKey (string key) {
			return PlayerPrefs.HasKey (key);
		}

		public static void SetString (string key, string value, string secKey) {
			using (Aes aes = Create (secKey)) {
				byte[] data = aes.EncryptCbc (Encoding.UTF8.GetBytes (value), aes.IV);
				PlayerPrefs.SetString (key, Convert.ToBase64String (aes.IV) + ":" + Convert.ToBase64String (data));
			}
		}

		/// <summary>
		/// An empty string where nothing is saved under key.
		/// </summary>
		public static string GetString (string key, string secKey) {
			string[] stored = PlayerPrefs.GetString (key).Split (':');
			if (stored.Length < 2) {
				return string.Empty;
			}
			using (Aes aes = Create (secKey)) {
				return Encoding.UTF8.GetString (aes.DecryptCbc (Convert.FromBase64String (stored [1]), Convert.FromBase64String (stored [0])));
			}
		}

		static Aes Create (string secKey) {
			Aes aes = Aes.Create ();
			aes.Key = SHA256.HashData (Encoding.UTF8.GetBytes (secKey));
			return aes;
		}
	}
}
