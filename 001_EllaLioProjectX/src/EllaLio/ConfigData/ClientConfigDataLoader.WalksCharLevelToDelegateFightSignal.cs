/*
 * Exposes each of a set of config tables held in _configData as a lazy, non-generic sequence of
 * its entry values, with one private iterator per table. Each method walks the table's own
 * enumerator and yields only the Value of every entry, so callers never see keys and items arrive
 * typed as object, in the table's enumeration order. No method keeps state between calls: each
 * call returns a fresh sequence that reads its table anew when enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
{
        /// <summary>
        /// Because this method is an iterator, calling it runs none of its body; work starts on the
        /// caller's first MoveNext, and each further MoveNext advances exactly one table entry.
        /// </summary>
        private IEnumerable IterateConfigDataTableCharLevel()
        {
            // The table is read from _configData at that first MoveNext, not at the call, so a
            // table assigned to the field in between is the one walked.
            var iter = _configData.DataTableCharLevel.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCharProfession()
        {
            var iter = _configData.DataTableCharProfession.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCharRange()
        {
            var iter = _configData.DataTableCharRange.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCommonFuncNpcTalkerSelect()
        {
            var iter = _configData.DataTableCommonFuncNpcTalkerSelect.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableConfigableConst()
        {
            var iter = _configData.DataTableConfigableConst.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableConfigIDRange()
        {
            var iter = _configData.DataTableConfigIDRange.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableConstellationFeatsPool()
        {
            var iter = _configData.DataTableConstellationFeatsPool.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableConstellation()
        {
            var iter = _configData.DataTableConstellation.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCrackBox()
        {
            var iter = _configData.DataTableCrackBox.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCriminalLevel()
        {
            var iter = _configData.DataTableCriminalLevel.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCurrency()
        {
            var iter = _configData.DataTableCurrency.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCut()
        {
            var iter = _configData.DataTableCut.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableCutText()
        {
            var iter = _configData.DataTableCutText.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        private IEnumerable IterateConfigDataTableDamageResist()
        {
            var iter = _configData.DataTableDamageResist.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

        /// <summary>
        /// This follows the same pattern as the others; enumerating this sequence twice reads the
        /// table twice and yields its values again.
        /// </summary>
        private IEnumerable IterateConfigDataTableDelegateFightSignalPool()
        {
            var iter = _configData.DataTableDelegateFightSignalPool.GetEnumerator();
            while (iter.MoveNext()) yield return iter.Current.Value;
        }

    }
} // namespace EllaLio.ConfigData
