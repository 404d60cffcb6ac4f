/*
 * Dynamic filter contracts: a data source returns items matching a string-keyed filter together
 * with a version number, and can later judge a result valid from that version and its creation
 * time.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IDFRDataItem : IDFRFilterResultItem
    {
        object GetData();
    }

    public interface IDFRFilterResultItem
    {
        ulong GetId();
    }

    public interface IDFRDataFilter
    {
        string GetStringKey();
    }

    public interface IDFRDataSource
    {
        // 得到数据
        List<IDFRFilterResultItem> GetFilterResult(IDFRDataFilter filter, out int version4Result);

        // 结果是否有效
        bool IsFilterResultValid(IDFRDataFilter filter, int resultVersion, System.DateTime resultCreateTime);
    }
}
