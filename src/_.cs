/*
 * Supplies the constant strings and a fixed-seed byte cipher used by the decoding code. Constants
 * are built through 匀, which caches each decoded value by id; 噅's key, prefix, separator and
 * padding come from here. 匃 encrypts a string to Base64 behind a random first byte, and 匂 reverses
 * that. 匄 pulls cipher bytes out of the line breaks in a text and then decrypts them the same way.
 * All three advance two states per byte on the previous plaintext byte, with 勿 supplying one
 * additive constant.
 */
using System;
using System.Collections.Generic;

partial class 噃{
    static uint 制;
    static Dictionary<int, string> 刷;
    static Random 券 = new Random();
    /// <summary>
    /// Static initializers run in textual order while 刷 is still null, so 匀 creates the dictionary
    /// itself on first use.
    /// </summary>
    internal static string 剽 = 匀("✀⛱✯⛵✝⛴⛲✱⛺❁", 1);
    internal static string 剾 = 匀("✏✈✙⛼", 2);
    internal static string 剿 = 匀("✻", 3);
    internal static string 剼 = 匀("⛯⛰⛱⛲", 4);

    internal static uint 勿(){
        制 = 626884194;
        return 制;
    }

    internal static string 匀(string text,int id){
        if(刷 == null) 刷 = new Dictionary<int, string>();
        // Values are cached by id alone, so a later call with the same id returns the first value
        // and ignores its text.
        if(!刷.ContainsKey(id)){
            string decoded = 匁(text);
            刷[id] = decoded;
            return decoded;
        }
        return 刷[id];
    }

    internal static string 匁(string text){
        if(text == null) return text;
        int offset = (int)(勿()%5000);
        char[] chars = text.ToCharArray();
        for(int i=0;i<chars.Length;i++)
            chars[i] = (char)(chars[i] - (5725+offset+i));
        return new string(chars);
    }

    internal static string 匂(string text){
        try{
            if(string.IsNullOrEmpty(text)) return text;
            uint seedA = 591983395;
            uint seedB = 1916441025;
            // An empty decoded array makes the result length negative, and the resulting exception
            // is turned into null by the catch.
            byte[] data = Convert.FromBase64String(text), result = new byte[data.Length - 1];
            byte prev = data[0];
            for(int i=0;i<result.Length;i++){
                result[i] = data[i+1];
                seedA = (seedA*4343255 + prev + 5235457)%4294967294;
                seedB = (seedB*5354354 + prev + 勿())%4294967294;
                result[i] = (byte)(result[i] - (byte)seedB);
                result[i] = (byte)(result[i] ^ seedA);
                prev = result[i];
            }
            return System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
        } catch{
            return null;
        }
    }

    internal static string 匃(string text){
        if(text == null || text.Length == 0) return null;
        try{
            uint seedA = 591983395;
            uint seedB = 1916441025;
            byte[] data = System.Text.Encoding.UTF8.GetBytes(text), result = new byte[data.Length+1];
            // The random leading byte makes each call produce different output for the same input,
            // yet 匂 still recovers the text because that byte only seeds the chain.
            result[0] = (byte)(券.Next()%256);
            byte prev = result[0];
            for(int i=1;i<result.Length;i++){
                result[i] = data[i-1];
                seedA = (seedA*4343255 + prev + 5235457)%4294967294;
                seedB = (seedB*5354354 + prev + 勿())%4294967294;
                // prev takes the plaintext byte before it is transformed, matching 匂, which sets
                // prev after undoing the transform.
                prev = result[i];
                result[i] = (byte)(result[i] ^ seedA);
                // XOR then add here; decoding subtracts and then XORs, undoing the steps in
                // reverse order.
                result[i] = (byte)(result[i] + (byte)seedB);
            }
            return Convert.ToBase64String(result);
        } catch{
            return null;
        }
    }

    internal static string 匄(string text){
        try{
            uint seedA = 591983395;
            uint seedB = 1916441025;
            int bit=0,index=0;
            // Each char gives one bit, set for CR or LF and clear otherwise, filled from the low
            // bit up at eight chars per byte. For example, "\n" followed by seven letters yields
            // the byte 1.
            byte[] bits = new byte[text.Length/8];
            foreach(char ch in text){
                if(ch == '\r' || ch == '\n')
                    bits[index] |= (byte)(1 << bit);
                bit++;
                if(bit >= 8){
                    bit = 0;
                    index++;
                }
            }
            // From here the bytes are decrypted exactly as in 匂, with the first byte used only as
            // the seed.
            byte[] result = new byte[bits.Length - 1];
            byte prev = bits[0];
            for(int i=0;i<result.Length;i++){
                result[i] = bits[i+1];
                seedA = (seedA*4343255 + prev + 5235457)%4294967294;
                seedB = (seedB*5354354 + prev + 勿())%4294967294;
                result[i] = (byte)(result[i] - (byte)seedB);
                result[i] = (byte)(result[i] ^ seedA);
                prev = result[i];
            }
            return System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
        } catch{
            return null;
        }
    }
}
