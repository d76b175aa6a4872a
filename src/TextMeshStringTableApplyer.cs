/*
 * On Start, replaces the text of the TextMesh on the same object with the table string for the
 * serialized id.
 */
using UnityEngine;
using NLib;

public class TextMeshStringTableApplyer : MonoBehaviour
{
    [SerializeField]
    private int m_stringId;

    private void Start()
    {
        applyString();
    }
    
    private void applyString()
    {
        var textMesh = GetComponent<TextMesh>();
        Console.assert((null != textMesh));

        textMesh.text = StringHelper.get(m_stringId);
    }
}
