using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Elm
{
    /// <summary>
    /// Arguments of a pick change: Item is the pick before the change, Replacement the pick after
    /// it. When the same pick is announced again, Item is null, so nobody releases the page that
    /// stays picked. NewPickIndex is -1 when the new pick is none or not in the collection (a cover
    /// page).
    /// </summary>
    public class PickArgs<T>
    {
        private T _item;
        private T _replacement;
        private int _newPickIndex;

        public PickArgs(T item, T replacement, int newPickIndex)
        {
            _item = item;
            _replacement = replacement;
            _newPickIndex = newPickIndex;
        }

        public T Item
        {
            get { return _item; }
        }

        public T Replacement
        {
            get { return _replacement; }
        }

        public int NewPickIndex
        {
            get { return _newPickIndex; }
        }
    }

    /// <summary>
    /// Announces the pick changes of one PickCollection.
    /// </summary>
    public class PickTrigger<T>
    {
        public delegate void PickChangeHandler(object sender, PickArgs<T> args);
        public event PickChangeHandler PickChange;

        public void OnPickChange(object sender, PickArgs<T> args)
        {
            if (PickChange != null)
                PickChange(sender, args);
        }
    }

    /// <summary>
    /// A collection with one current pick. Setting Pick to another item announces the change;
    /// setting PickIndex always announces, even for the same index, so listeners can refresh.
    /// The pick may also be null or an item outside the collection.
    /// </summary>
    public class PickCollection<T> : Collection<T>
    {
        private T _pick;
        private bool _loading;
        private PickTrigger<T> _trigger = new PickTrigger<T>();

        public PickCollection()
            : base()
        {
        }

        public PickCollection(IList<T> list)
            : base(list)
        {
        }

        public PickTrigger<T> Trigger
        {
            get { return _trigger; }
        }

        /// <summary>
        /// Set while the contents are loaded rather than changed by the user.
        /// </summary>
        public bool Loading
        {
            get { return _loading; }
            set { _loading = value; }
        }

        public T Pick
        {
            get { return _pick; }
            set { SetPick(value, false); }
        }

        /// <summary>
        /// -1 when nothing is picked or the pick is not in the collection. An index outside the
        /// collection clears the pick.
        /// </summary>
        public int PickIndex
        {
            get { return (_pick == null) ? -1 : this.Items.IndexOf(_pick); }
            set
            {
                T pick = (value >= 0 && value < this.Count) ? this.Items[value] : default(T);
                SetPick(pick, true);
            }
        }

        public virtual void Next()
        {
            if (PickIndex < Count - 1)
            {
                PickIndex = PickIndex + 1;
            }
        }

        public virtual void Previous()
        {
            if (PickIndex > 0)
            {
                PickIndex = PickIndex - 1;
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Replaces the contents while Loading is set.
        /// </summary>
        public void Load(IEnumerable<T> items)
        {
            bool loading = _loading;
            _loading = true;
            this.Clear();
            AddRange(items);
            _loading = loading;
        }

        /// <summary>
        /// Announces the current pick again.
        /// </summary>
        public void OnRefresh(object sender)
        {
            _trigger.OnPickChange(sender, new PickArgs<T>(default(T), _pick, PickIndex));
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            SetPick(default(T), false);
        }

        /// <summary>
        /// Removing the picked item leaves nothing picked.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            T item = this.Items[index];
            base.RemoveItem(index);
            if (_pick != null && EqualityComparer<T>.Default.Equals(item, _pick))
            {
                SetPick(default(T), false);
            }
        }

        private void SetPick(T pick, bool always)
        {
            T old = _pick;
            bool changed = !EqualityComparer<T>.Default.Equals(old, pick);
            _pick = pick;
            if (changed || always)
            {
                _trigger.OnPickChange(this, new PickArgs<T>(changed ? old : default(T), pick, PickIndex));
            }
        }
    }
}
