/*
 * Serializable wrapper holding an array of country records, each with an id, names and capitals in
 * several languages, ISO and other codes, currency, phone prefix, links, flag references and
 * timestamps. Most fields are strings, three are object and two are DateTime.
 */
using System;

[Serializable]
public struct RootCountryObject
{
   public CountryData[] Data;
   
   /// <summary>
   /// Nested, so code outside refers to it as RootCountryObject.CountryData.
   /// </summary>
   [Serializable]
      public struct CountryData
      {
         public int id;
         public string name;
         public string name_de;
         public string name_en;
         public object name_zh_hant;
         public string continent;
         public string capital;
         public string capital_de;
         public string capital_en;
         public object capital_zh_hant;
         public string iso_2;
         public string iso_3;
         public string ioc;
         public string tld;
         public string currency;
         public string currency_sign;
         public string phone_prefix;
         public string url;
         public string wikipedia;
         public string wikipedia_de;
         public string wikipedia_en;
         public object wikipedia_zh_hant;
         public string flag_png;
         public string flag_svg;
         public string flag_unicode;
         public string founded_at;
         public string liquidated_at;
         public DateTime created_at;
         public DateTime updated_at;
      }
}
