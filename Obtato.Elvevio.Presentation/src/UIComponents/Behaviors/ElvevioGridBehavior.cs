/*
 * Turns four attached properties on ElvevioDataGrid into one-shot commands that a binding can
 * trigger. Setting ScrollTarget to a row's data item scrolls to the matching record, makes it
 * active and makes it the only selected record. Setting IsSelectedRecordClear to true empties the
 * selection. Setting ReSort to true removes the current sort descriptions and adds them back.
 * Setting ClearSort to true removes all sort descriptions. Each change callback does its work and
 * then writes its property back to null or false, so the next identical request is again a value
 * change and fires the callback. That write-back re-enters the same callback, which then stops at
 * its guard.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Obtato.Elvevio.Presentation.UIComponents.DataGrid;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>
    /// KogameデータグリッドのBehavior
    /// </summary>
    public class ElvevioGridBehavior
    {
        /// <summary>
        /// 該当行へスクロールの設定
        /// </summary>
        public static readonly DependencyProperty ScrollTargetProperty =
            DependencyProperty.RegisterAttached ("ScrollTarget", typeof(IEditableObject), typeof(ElvevioGridBehavior), new PropertyMetadata(OnChangedScrollTarget));



        /// <summary> 
        /// 該当行へスクロールの変更イベント
        /// </summary>
        private static void OnChangedScrollTarget(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // This is the grid the row search runs on; depObj is checked for null, but elvevioGrid
            // is not checked for being a ElvevioDataGrid.
            var elvevioGrid = depObj as ElvevioDataGrid;

            // Only a non-null IEditableObject starts a search. The null written back at the end of
            // this method also returns here, so the reset does no further work.
            if (depObj == null || e.NewValue == null || !(e.NewValue is IEditableObject))
                return;

            // Records is walked as DataRecord items, comparing each record's DataItem to the
            // requested object.
            foreach (DataRecord record in elvevioGrid.Records)
            {
                // Both sides are typed object, so this is reference equality: an equal but
                // distinct object does not match.
                if (record.DataItem == e.NewValue)
                {
                    // The record is scrolled into view, made the active record, and then made the
                    // sole selected record by clearing the selection before adding it.
                    elvevioGrid.BringRecordIntoView(record);

                    record.IsActive = true;
                    elvevioGrid.SelectedRecords.Clear();
                    elvevioGrid.SelectedRecords.Add(record);

                    // Stops at the first match, so later records holding the same item are not
                    // touched.
                    break;
                }
            }
            // Runs whether or not a match was found, so a target that is not in Records is dropped
            // and not retried later.
            ElvevioGridBehavior.SetScrollTarget(elvevioGrid, null);
        }

        /// <summary>
        /// 該当行へスクロール
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <returns>スクロール側</returns>
        public static object GetScrollTarget(ElvevioDataGrid dataGrid)
        {
            // Between requests this reads null, because the change callback clears the value after
            // each search.
            return dataGrid.GetValue(ScrollTargetProperty);
        }

        /// <summary>
        /// 該当行へスクロール
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <param name="value">スクロール側</param>
        public static void SetScrollTarget(ElvevioDataGrid dataGrid, object value)
        {
            // Storing the object that is already stored raises no change, so no search runs.
            // Storing null runs the callback, but it returns at its guard.
            dataGrid.SetValue(ScrollTargetProperty, value);
        }


        /// <summary>
        /// 選択行を全て解除
        /// </summary>
        public static readonly DependencyProperty IsSelectedRecordClearProperty =
            DependencyProperty.RegisterAttached("IsSelectedRecordClear", typeof(bool), typeof(ElvevioGridBehavior)
                                                    , new PropertyMetadata(OnChangedIsSelectedRecordClear)
                                                );


        /// <summary>
        /// 選択行を全て解除変更イベント
        /// </summary>
        private static void OnChangedIsSelectedRecordClear(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var elvevioGrid = depObj as ElvevioDataGrid;

            // Acts only on a change to true. A false value, including the false written back
            // below, returns here.
            if (depObj == null || e.NewValue == null || !(e.NewValue is bool) || !(bool)e.NewValue)
                return;

            // Only the selected records collection is emptied. This code does not change the
            // active record.
            elvevioGrid.SelectedRecords.Clear();

            // もう一度実行されるため、falseに戻す
            ElvevioGridBehavior.SetIsSelectedRecordClear(elvevioGrid, false);
        }

        /// <summary> 
        /// 選択行を全て解除
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <returns>選択行を全て解除の値</returns>
        public static bool GetIsSelectedRecordClear(ElvevioDataGrid dataGrid)
        {
            // With no value set, this unboxes the registered default for bool, which is false.
            return (bool)dataGrid.GetValue(IsSelectedRecordClearProperty);
        }

        /// <summary> 
        /// 選択行を全て解除
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <param name="value">選択行を全て解除の値</param>
        public static void SetIsSelectedRecordClear(ElvevioDataGrid dataGrid, bool value)
        {
            // The callback keeps the stored value at false between requests, so setting true here
            // is normally a change and fires the callback.
            dataGrid.SetValue(IsSelectedRecordClearProperty, value);
        }



        /// <summary>
        /// ソートのクリア
        /// </summary>
        public static readonly DependencyProperty ReSortProperty =
            DependencyProperty.RegisterAttached("ReSort", typeof(bool), typeof(ElvevioGridBehavior)
                                                    , new PropertyMetadata(OnReSortChanged)
                                                );


        /// <summary>
        /// ソートのクリア変更イベント
        /// </summary>
        private static void OnReSortChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid = depObj as ElvevioDataGrid;

            // Same guard as the other flags: only a change to true does any work.
            if (depObj == null || e.NewValue == null || !(e.NewValue is bool) || !(bool)e.NewValue)
                return;

            // With no sort descriptions there is nothing to re-add, so only the flag is reset.
            if (dataGrid.DefaultFieldLayout.SortedFields.Count == 0)
            {
                ElvevioGridBehavior.SetReSort(dataGrid, false);
                return; // 値が無いとき
            }

            // The descriptions are copied into an array before Clear so they survive the removal.
            // For example, with A sorted first and B second, temp holds [A, B].
            var temp = new FieldSortDescription[dataGrid.DefaultFieldLayout.SortedFields.Count];
            dataGrid.DefaultFieldLayout.SortedFields.CopyTo(temp, 0);

            // The collection is cleared and the same descriptions are added back in their original
            // order. In the example A is added before B, so the sort keys and their priority are
            // the same as before.
            dataGrid.DefaultFieldLayout.SortedFields.Clear();
            for (var i = 0; i < temp.Length; i++)
                dataGrid.DefaultFieldLayout.SortedFields.Add(temp[i]);

            // もう一度実行されるため、falseに戻す
            ElvevioGridBehavior.SetReSort(dataGrid, false);
        }

        /// <summary>
        /// ソートのクリア
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <returns>ソートのクリア値</returns>
        public static bool GetReSort(DependencyObject dataGrid)
        {
            // Accepts any DependencyObject, while the change callback treats its target as
            // ElvevioDataGrid.
            return (bool)dataGrid.GetValue(ReSortProperty);
        }

        /// <summary>
        /// ソートのクリア
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <param name="value">ソートのクリア値</param>
        public static void SetReSort(DependencyObject dataGrid, bool value)
        {
            dataGrid.SetValue(ReSortProperty, value);
        }


        /// <summary>
        /// ソートのクリア
        /// </summary>
        public static readonly DependencyProperty ClearSortProperty =
            DependencyProperty.RegisterAttached("ClearSort", typeof(bool), typeof(ElvevioGridBehavior)
                                                    , new PropertyMetadata(OnClearSortChanged)
                                                );


        /// <summary>
        /// ソートのクリア変更イベント
        /// </summary>
        private static void OnClearSortChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid = depObj as ElvevioDataGrid;

            if (depObj == null || e.NewValue == null || !(e.NewValue is bool) || !(bool)e.NewValue)
                return;


            // An empty sort list has nothing to clear, so only the flag is reset.
            if (dataGrid.DefaultFieldLayout.SortedFields.Count == 0)
            {
                ElvevioGridBehavior.SetClearSort(dataGrid, false);
                return; // 値が無いとき
            }

            // Removes every sort description from DefaultFieldLayout. Other field layouts are not
            // touched by this code.
            dataGrid.DefaultFieldLayout.SortedFields.Clear();

            // もう一度実行されるため、falseに戻す
            ElvevioGridBehavior.SetClearSort(dataGrid, false);

        }

        /// <summary>
        /// ソートのクリア
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <returns>ソートのクリア値</returns>
        public static bool GetClearSort(DependencyObject dataGrid)
        {
            // With no value set, this returns the bool default of false, which is also the resting
            // value after each request.
            return (bool)dataGrid.GetValue(ClearSortProperty);
        }

        /// <summary>
        /// ソートのクリア
        /// </summary>
        /// <param name="dataGrid">対象データグリッド</param>
        /// <param name="value">ソートのクリア値</param>
        public static void SetClearSort(DependencyObject dataGrid, bool value)
        {
            dataGrid.SetValue(ClearSortProperty, value);
        }
    }
}
