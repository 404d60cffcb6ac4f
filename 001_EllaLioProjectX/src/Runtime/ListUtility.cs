/*
 * Helpers for querying and sorting lists with delegate predicates and comparers. The query helpers
 * return false, default or -1 on a null list, while InsertionSort throws on null arguments.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime
{
    public static class ListUtility
    {
        /// <summary>
        /// 是否列表中存在至少一个元素符合条件 filter
        /// </summary>
		public static bool IsAny<T>(this IList<T> list, Func<T, bool> filter)
        {
            if (list == null)
            {
                return false;
            }

            // The loop stops at the first match, so the filter runs only up to that item.
            foreach (T item in list)
            {
                if (filter(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断列表中的所有元素是否都符合条门 filter
        /// </summary>
		public static bool IsAll<T>(IList<T> list, Func<T, bool> filter)
        {
            // An empty list counts as all matching and returns true.
            if (list == null || filter == null)
            {
                return false;
            }
            foreach (T item in list)
            {
                if (!filter(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 列表排序
        /// </summary>
        public static void Sort<T>(List<T> list, Func<T, T, int> filter)
        {
            if (list == null || filter == null)
            {
                return;
            }

            // List.Sort is not stable, so items that compare equal may change their relative
            // order; InsertionSort keeps that order.
            list.Sort(delegate(T item1, T item2){
                return filter(item1,item2);
            });

        }


        /// <summary>
        /// List<T>扩展插入排序
        /// </summary>
        public static void InsertionSort<T>(this IList<T> list, Func<T, T, int> filter)
        {
            if (list == null)
                throw new ArgumentNullException("List");
            if (filter == null)
                throw new ArgumentNullException("Filter");


            int i, j = 0;

            for (j = 1; j < list.Count; j++)
            {
                T item = list[j];
                i = j - 1;
                // Items shift right only while the comparer returns a positive value, so equal
                // items keep their order. Sorting 3, 1, 2 in ascending order moves 1 to the front,
                // then slots 2 between 1 and 3.
                while ((i >= 0) && (filter(list[i], item) > 0))
                {
                    list[i + 1] = list[i];
                    --i;
                }
                list[i + 1] = item;
            }

        }

        /// <summary>
        /// 寻找判别式，返回第一个符合条件的元素
        /// </summary>
		public static T FindOne<T>(this IList<T> list, Func<T, bool> filter)
        {
            if (list == null || filter == null)
            {
                // A null list, a null filter and no match all return default, and a matching item
                // equal to default cannot be told apart from these cases.
                return default(T);
            }
            foreach (T item in list)
            {
                if (filter(item))
                {
                    return item;
                }
            }
            return default(T);
        }
        
        /// <summary>
        /// 寻找判别式，返回第一个符合条件的元素的索引
        /// </summary>
		public static int IndexOf<T>(IList<T> list, Func<T, bool> filter)
        {
            if (list == null || filter == null)
            {
                return -1;
            }
            for (int idx = 0; idx < list.Count; ++idx)
            {
                if (filter(list[idx]))
                {
                    return idx;
                }
            }
            return -1;
        }
    }
}
