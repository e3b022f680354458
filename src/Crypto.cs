/*
 * Encrypts and decrypts strings with Rijndael in ECB mode with PKCS7 padding, using the UTF-8
 * bytes of the key string directly as the cipher key; EncryptData returns Base64 text that
 * DecryptData accepts with the same key.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class Crypto {
	
	// encryption
	public string EncryptData (string toEncrypt, string key) {
		// key
  		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);

  		// value
  		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
		
		// object
		var rijndael = new RijndaelManaged();
		// The key's UTF-8 byte length must be a valid Rijndael key size (16, 24 or 32 bytes), or
		// this assignment throws.
		rijndael.Key = keyArray;
		rijndael.Mode = CipherMode.ECB;
		rijndael.Padding = PaddingMode.PKCS7;
		
		// object
		ICryptoTransform cTransform = rijndael.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		
		// return
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	// decryption
	public string DecryptData (string toDecrypt, string key) {
		// key
  		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
  		
  		// value
  		byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
		
		// object
		var rijndael = new RijndaelManaged();
		rijndael.Key = keyArray;
		rijndael.Mode = CipherMode.ECB;
		rijndael.Padding = PaddingMode.PKCS7;
		
		// object
		ICryptoTransform cTransform = rijndael.CreateDecryptor();
		// ECB uses no IV, so only the key has to match the one given to EncryptData; input that
		// isn't Base64 has already thrown FormatException.
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
		
		// return
		return UTF8Encoding.UTF8.GetString(resultArray);
	}
}
