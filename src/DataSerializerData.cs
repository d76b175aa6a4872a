using NLib;

/// <summary>
/// One preferences key's entry in a DataSerializer: the key's save data, empty (null) until it is
/// set, so a key never saved hands its user part nothing and the part keeps its defaults.
/// </summary>
public class DataSerializerData
{
    private SerializeData m_data;

    public void initialize()
    {
        m_data = null;
    }

    public SerializeData getData()
    {
        return m_data;
    }

    public void setData(SerializeData data)
    {
        m_data = data;
    }
}
