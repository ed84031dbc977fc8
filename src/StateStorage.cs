/*
 * Stores typed values as JSON strings in Unity PlayerPrefs under caller-given keys and reads them
 * back through the same serializer. Writes can be batched by passing save as false and flushing
 * later with SaveData() or CommitData().
 */
using System;

using UnityEngine;

using JsonFx.Json;

public class StateStorage {

    private const bool USE_JSON = true;

    public StateStorage() {
    }

    public static T LoadData<T>( string key ) {


        if( PlayerPrefs.HasKey( key ) == true ) {
            
            var j = PlayerPrefs.GetString( key );
            
            return JSONDeserializer.Get<T>( j );            

        } else {
            // A missing key yields a fresh default-constructed T, so T needs a public
            // parameterless constructor or must be a value type.
            return ( T )Activator.CreateInstance( typeof( T ) );
        }
    }
    
    public static void SaveData<T>( string key, T source, bool save = true ) {
        
        string j = JSONDeserializer.Set( source );

        // An empty serialization returns early and leaves any value already stored under the key
        // unchanged.
        if( string.IsNullOrEmpty( j ) == true ) {
            Debug.LogWarning( "Failed to save serialize data" );
            return;
        }

        Debug.Log( "Saving Data: " + j );

        PlayerPrefs.SetString( key, j );
        if( save == true )
            PlayerPrefs.Save();
    }

    public static void SaveData( ) {

        PlayerPrefs.Save( );
    }

    public static void ClearData( string key ) {
        PlayerPrefs.DeleteKey( key );
    }

    public static void CommitData() {
        PlayerPrefs.Save();
    }

}
