// Stand-in for the OSA scroll view asset (Com.TheFallenGames.OSA, frame8 extensions): when its list changes,
// a grid recycles the cells it has for the first items, makes the rest from its cell prefab and drops cells
// past the count; the views holder collects a new cell, and every cell is shown again.
using System.Collections.Generic;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;

namespace frame8.Logic.Misc.Other.Extensions
{
    public static class TransformExtensions
    {
        public static void GetComponentAtPath<T>(this Transform transform, string path, out T component)
        {
            Transform child = transform.Find(path);
            component = child == null ? default : child.GetComponent<T>();
        }
    }
}

namespace Com.TheFallenGames.OSA.CustomAdapters.GridView
{
    public class GridParams
    {
        public RectTransform CellPrefab;
    }

    public class CellViewsHolder
    {
        public int ItemIndex;
        public RectTransform views;

        public virtual void CollectViews()
        {
        }
    }

    public abstract class GridAdapter<TParams, TCellVH> : MonoBehaviour, IItemsAdapter where TParams : GridParams where TCellVH : CellViewsHolder, new()
    {
        public TParams Parameters;
        readonly List<TCellVH> cells = new List<TCellVH>();

        protected virtual void Start()
        {
        }

        protected abstract void UpdateCellViewsHolder(TCellVH newOrRecycled);

        void IItemsAdapter.ResetItems(int count)
        {
            for (int i = count; i < cells.Count; i++)
                Destroy(cells[i].views.gameObject);
            if (cells.Count > count)
                cells.RemoveRange(count, cells.Count - count);
            for (int i = 0; i < count; i++)
            {
                if (i == cells.Count)
                {
                    GameObject cell = Instantiate(Parameters.CellPrefab.gameObject);
                    cell.transform.SetParent(transform);
                    cell.SetActive(true);
                    cells.Add(new TCellVH { ItemIndex = i, views = (RectTransform)cell.transform });
                    cells[i].CollectViews();
                }
                UpdateCellViewsHolder(cells[i]);
            }
        }
    }
}

namespace Com.TheFallenGames.OSA.DataHelpers
{
    public interface IItemsAdapter
    {
        void ResetItems(int count);
    }

    public class SimpleDataHelper<T>
    {
        readonly IItemsAdapter adapter;

        public SimpleDataHelper(IItemsAdapter adapter) => this.adapter = adapter;

        public List<T> List { get; } = new List<T>();
        public T this[int index] => List[index];

        public void NotifyListChangedExternally(bool freezeEndEdge) => adapter.ResetItems(List.Count);
    }
}
