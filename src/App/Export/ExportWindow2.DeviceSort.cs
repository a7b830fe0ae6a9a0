/*
 * Orders device items by five successive keys and returns them as a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MahApps.Metro.Controls;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow
	{
		public List<DeviceItem> SortItems(List<DeviceItem> lst)
		{
			SortKeySelector keys = new SortKeySelector();
			// Creates the name converter once and caches it in a static field, so later calls
			// reuse it.
			keys.KeyConverter = DelegateCache.ToNameObject ?? (DelegateCache.ToNameObject = DelegateCache.Instance.ConvertName);
			// Each later key only breaks ties left by the keys before it.
			lst = lst.OrderBy(keys.SelectFirstKey, new SequenceComparer<object>())
				.ThenBy(keys.SelectSecondKey, new SequenceComparer<object>())
				.ThenBy(keys.SelectThirdKey, new SequenceComparer<object>())
				.ThenBy(keys.SelectFourthKey, new SequenceComparer<object>())
				.ThenBy(keys.SelectFifthKey, new SequenceComparer<object>())
				.ToList();
			return lst;
		}
	}
}
