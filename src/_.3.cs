/*
 * Decodes strings that carry an encrypted payload. A fixed prefix marks such strings, an optional
 * part before a separator can be read out on its own, and the rest is Base64 holding bytes under a
 * keyed stream cipher. The key is split in half and each half is hashed by 刈 to seed two
 * linear-congruential states. 匘 passes unmarked text through and turns marked text into a UTF-8
 * string, relying on 化 to strip the marker and decode and on 匔 to decrypt. The prefix, separator,
 * default key and short-key padding come from 噃's cached constants.
 */
using System;
using UnityEngine;

class 噅 {
    private static string DefaultKey = 噃.剽;
    private static string Prefix = 噃.剾;
    private static string Separator = 噃.剿;

    public 噅(){}

    /// <summary>
    /// Returns 123 for null or empty text. Otherwise two lanes alternate, each mixing in two chars
    /// per step packed as the low and high 16 bits. For "ab", only h1 mixes 'a' | 'b' &lt;&lt; 16
    /// before the loop stops, and h2 keeps its start value.
    /// </summary>
    internal static uint 刈(string text) {
        if(String.IsNullOrEmpty(text))
            return (123);
        int i = 0;
        int h1 = 352654597;
        int h2 = h1;

        for (int size = text.Length; size > 0; size -= 4) {
            if (i + 1 < text.Length) {
                h1 = (((h1 << 5) + h1) + (h1 >> 27)) ^ (text[i] | (text[i + 1] << 16));
            } else if (i < text.Length) {
                h1 = (((h1 << 5) + h1) + (h1 >> 27)) ^ text[i];
            } else {
                h1 = (((h1 << 5) + h1) + (h1 >> 27)) ^ 0;
            }
            // Once two or fewer chars remain, h2 gets no further input.
            if (size <= 2) {
                break;
            }
            i += 2;
            if (i + 1 < text.Length) {
                h2 = (((h2 << 5) + h2) + (h2 >> 27)) ^ (text[i] | (text[i + 1] << 16));
            } else if (i < text.Length) {
                h2 = (((h2 << 5) + h2) + (h2 >> 27)) ^ text[i];
            } else {
                h2 = (((h2 << 5) + h2) + (h2 >> 27)) ^ 0;
            }
            i += 2;
        }

        return (uint)(h1 + h2 * 1566083941);
    }

    internal static byte[] 匔(byte[] data, string key) {
        try {
            if (data == null || data.Length <= 1) return null;
            // Null or short keys get a fixed suffix appended; concatenating onto null gives just
            // the suffix.
            if (key == null || key.Length < 4) key += 噃.剼;
            uint a1 = (uint)1162040133 + 刈(key.Substring(0, key.Length / 2));
            uint a2 = (uint)2506450243 + 刈(key.Substring(key.Length / 2));
            // The first input byte only seeds the chain and is not part of the output, so the
            // output is one byte shorter than the input.
            byte[] result = new byte[data.Length - 1];
            byte prev = data[0];
            for (int i = 0; i < result.Length; ++i) {
                result[i] = data[i + 1];
                // Both states advance on the previous plaintext byte, so one wrong byte changes
                // every byte after it.
                a1 = (a1 * 4343255 + prev + 5235457) % 4294967294;
                a2 = (a2 * 5354354 + prev + 22646641) % 4294967294;
                result[i] = (byte)(result[i] - (byte)a2);
                // XOR with the uint state keeps only its low byte after the cast.
                result[i] = (byte)(result[i] ^ a1);
                prev = result[i];
            }

            return result;
        } catch {
            return null;
        }
    }

    internal static string 勿() {
        return DefaultKey;
    }

    internal static bool 匕(string text) {
        if (text == null || text.Length <= Prefix.Length) return false;
        return text.StartsWith(Prefix);
    }

    internal static byte[] 化(string text, string key) {
        if (!匕(text)) return null;
        if (String.IsNullOrEmpty(key)) key = 勿();
        // When a separator is present, everything up to and including it is dropped, prefix
        // included; otherwise only the prefix is removed.
        var index = text.IndexOf(Separator);
        if (index >= 0) {
            text = text.Substring(index + Separator.Length);
        } else if (text.StartsWith(Prefix)) {
            text = text.Substring(Prefix.Length);
        }
        // Invalid Base64 throws from FromBase64String here, since only 匔 catches exceptions.
        return 匔(Convert.FromBase64String(text), key);
    }

    internal static string 北(string text) {
        string result = null;
        var index = text.IndexOf(Separator);
        // Returns null when the separator is missing or begins the text; a leading prefix is
        // removed from the part that is returned.
        if (index >= 0 && index > 0) {
            result = text.Substring(0, index);
            if (result.StartsWith(Prefix)) {
                result = result.Substring(Prefix.Length);
            }
        }
        return result;
    }

    internal static string 匘(string text, string key) {
        if (!匕(text)) return text;
        var bytes = 化(text, key);
        // Null here means decryption produced nothing, unlike the unchanged return for unmarked
        // text.
        if (bytes == null) return null;
        return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
    }
}
