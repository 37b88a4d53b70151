/*
 * Declares a data request that takes a DataType, a count and any extra values.
 */
using bigprogramme.Common;

namespace bigprogramme.Interface
{
    public interface IDataRequest
    {
        void DataRequest(DataType dataType,int datacount,params object[] value);
    }
}
