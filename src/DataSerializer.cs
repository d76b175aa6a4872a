/*
 * Keeps user records in memory by string key and persists each one to PlayerPrefs as JSON,
 * AES-encoded with one fixed key and IV. readData decodes and parses a stored key into setData, or
 * creates a fresh initialized record when the key is absent. setData replaces the in-memory value
 * and immediately calls writeData, which serializes, encodes and saves. T only chooses which
 * holder class is built for a key with no entry, and read and write errors are logged with
 * Debug.Log and swallowed.
 */
using NLib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataSerializer : IDisposable
{
    /// <summary>
    /// Stored PlayerPrefs values and the exported cloud bytes are both encoded with this key and IV
    /// pair.
    /// </summary>
    protected const string AES_KEY = "YOUR_AES_KEY";
    protected const string AES_IV = "YOUR_AES_IV";

    protected Dictionary<string, DataSerializerData> m_serializeDatas = new Dictionary<string, DataSerializerData>();

    private void createData<T>(string key) where T : DataSerializerData, new()
    {
        T data = new T();

        data.initialize();

        if (m_serializeDatas.ContainsKey(key))
        {
            m_serializeDatas[key] = data;
        }
        else
        {
            m_serializeDatas.Add(key, data);
        }
    }

    /// <summary>
    /// Data of a type other than R also comes back as null through the as cast; T plays no part in
    /// the lookup.
    /// </summary>
    public R getData<T, R>(string key) where T : DataSerializerData, new() where R : SerializeData
    {
        if (m_serializeDatas.TryGetValue(key, out var value))
        {
            return value.getData() as R;
        }
        else
        {
            // 없을시 null 반환 
            return null;
        }
    }

    /// <summary>
    /// Every call ends in writeData, so each set costs one PlayerPrefs.Save.
    /// </summary>
    public void setData<T, R>(string key, R data) where T : DataSerializerData, new() where R : SerializeData
    {
        checkData<T>(key);

        m_serializeDatas[key].setData(data);

        writeData<T, R>(key);
    }

    /// <summary>
    /// A holder is built only when the key is missing or maps to null; an existing holder is left
    /// untouched, even if it was made for another T.
    /// </summary>
    private void checkData<T>(string key) where T : DataSerializerData, new()
    {
        if (m_serializeDatas.ContainsKey(key))
        {
            if (m_serializeDatas[key] == null)
            {
                createData<T>(key);
            }
        }
        else
        {
            createData<T>(key);
        }
    }

    /// <summary>
    /// For a key with no entry, getData gives null, so the JSON text null is encoded and stored.
    /// </summary>
    public void writeData<T, R>(string key) where T : DataSerializerData, new() where R : SerializeData
    {
        try
        {
            R data = getData<T, R>(key);

            var convertToJson = Newtonsoft.Json.JsonConvert.SerializeObject(data);

            var encodeText = AES.Encode(convertToJson, AES_KEY, AES_IV);

            PlayerPrefs.SetString(key, encodeText);

            PlayerPrefs.Save();

            NLib.Console.debug("Save");
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    /// <summary>
    /// An absent PlayerPrefs key only creates a default record in memory and writes nothing. A
    /// present key goes to setData, which writes the same key straight back, and a decode or parse
    /// failure leaves the in-memory entry as it was.
    /// </summary>
    public void readData<T, R>(string key) where T : DataSerializerData, new() where R : SerializeData
    {
        try
        {
            if(!PlayerPrefs.HasKey(key))
            {
                checkData<T>(key);
            }
            else
            {
                var loadText = PlayerPrefs.GetString(key);

                var decodeText = AES.Decode(loadText, AES_KEY, AES_IV);

                var convertToObj = Newtonsoft.Json.JsonConvert.DeserializeObject<R>(decodeText);

                setData<T, R>(key, convertToObj);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }



    #region IDisposable Support
    public void Dispose()
    {
        Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            m_serializeDatas.Clear();
        }
    }

    ~DataSerializer()
    {
        Dispose();
    }
    #endregion
}
