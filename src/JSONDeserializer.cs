/*
 * Wraps the JsonFx reader and writer to turn objects into JSON text and back, and adds a key
 * lookup over parsed data. FindInJSON parses the text into a string-keyed dictionary. When no key
 * is given it returns that dictionary whole; otherwise it hands the dictionary to Search. Search
 * walks nested dictionaries and dictionary arrays depth-first and returns the first value stored
 * under the key, or null.
 */
using System.Collections.Generic;

using JsonFx.Json;

public class JSONDeserializer
{   
    public static string Set<T>(T json_obj)
    {
        return JsonWriter.Serialize(json_obj);
    }
	
	public static T Get<T> (string json_data)
	{
        return JsonReader.Deserialize<T>(json_data);
	}
	
	/* データを検索し、object型で返す。
     * 初回検索対象は、JSONの深さが1層の検索である。
     * 継続検索を行う場合は、メソッドの戻り値をDictionary<string, object>型にキャストして再度FindInJSONメソッドを実行すること。*/
    public static object FindInJSON(string json_data)
    {
        // Passing a null key makes the two-argument overload return the whole top-level
        // dictionary.
        return FindInJSON(json_data,null);
    }

    public static object FindInJSON(string json_data, string searchTargetName)
    {
        //引数の json_data を Dictionary 型の変数 deserializedDictionary へ変換
        Dictionary<string, object> deserializedDictionary = JsonReader.Deserialize<Dictionary<string, object>>(json_data);

        //searchTargetName が設定が無い場合、 deserializedDictionary を返して終了。
        if ((searchTargetName == string.Empty) || (searchTargetName == null))
        {
            return deserializedDictionary;
        }

        //再帰的な検索を開始
        return Search(deserializedDictionary, searchTargetName);
    }

    /* Objectを再帰的に検索して該当する属性値を探す。
     * 第1引数 searchObject: 検索対象のオブジェクト・今回はDictionaryとして扱う
     * 第2引数 searchTargetName: 探したい属性名 */
    private static object Search(Dictionary<string, object> searchObject, string searchTargetName)
    {
        //指定属性が見つかった場合は即終了。
        if (searchObject.ContainsKey(searchTargetName)) return searchObject[searchTargetName];

        //属性値をひとつひとつ調べる。
        foreach (object val in searchObject.Values)
        {
            //属性値をDictionaryとして扱ってみる
            Dictionary<string, object> dictionaryValue = val as Dictionary<string, object>;

            //属性値をDictionaryarrayとして扱ってみる
            Dictionary<string, object>[] arrayValue = val as Dictionary<string, object>[];

            if (dictionaryValue != null)
            {
                // Keys at the current level are checked before any nested value, so {a:{k:1},k:2}
                // yields 2. Otherwise nested values are searched in the dictionary's enumeration
                // order.
                object result = Search(dictionaryValue, searchTargetName);
                // A null result counts as not found, so a key that holds a JSON null looks the
                // same as an absent key, and the search goes on.
                if (result != null) return result;
            }
            else if (arrayValue != null)
            {
                // Only arrays typed as dictionary arrays are descended; other arrays and scalar
                // values are skipped.
                foreach (Dictionary<string, object> arrayItem in arrayValue)
                {
                    object result = Search(arrayItem, searchTargetName);
                    if (result != null) return result;
                }
            }
        }

        // Reached when neither this level nor any nested dictionary holds the key.
        return null;
    }

    public static string GenerateJSON(object input)
    {
        return JsonWriter.Serialize(input);
    }
}
