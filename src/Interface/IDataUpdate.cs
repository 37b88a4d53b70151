/*
 * Declares an update callback that takes a DataType, a count and any extra values.
 */
using bigprogramme.Common;

namespace bigprogramme.Interface
{
    public interface IDataUpdate
    {
        void DataUpdate(DataType dataType,int datacount,params object[] value);
    }
}
