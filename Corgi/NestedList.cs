/*
 * Holds a list of lists in a protobuf-friendly form: SizeList gives each group's length, and
 * ArrayList holds all the elements end to end, while _list keeps the nested view. Sync rebuilds
 * _list from the flat pair, RSync rebuilds the flat pair from _list, and Add appends to all three.
 * Count, the indexer getter and Add run Sync first whenever _list is empty.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using System.Linq;

namespace Corgi {
    [System.Serializable, ProtoContract]
    public class NestedList<T> {

        [ProtoMember(1)]
        public List<int> SizeList {
            get { return this._sizeList; }
            set {
                this._sizeList = value;
                // Sync rebuilds the nested view from both flat lists each time either setter runs.
                this.Sync();
            }
        }

        [ProtoMember(2)]
        public List<T> ArrayList {
            get { return this._arrayList; }
            set {
                this._arrayList = value;
                this.Sync();
            }
        }

        List<List<T>> _list = new List<List<T>>();
        private List<int> _sizeList = new List<int>();
        private List<T> _arrayList = new List<T>();

        public NestedList() {
            this._list = new List<List<T>>();
        }

        public List<T> this[int pos] {
            get {
                if (this._list.Count == 0)
                    this.Sync();

                // Positions past the end throw from the inner List instead.
                if (pos < 0)
                    throw new IndexOutOfRangeException("Out of range!");

                return this._list[pos];
            }
            set {
                // Inserts at pos rather than replacing, shifting later groups, then RSync rewrites
                // both flat lists from the nested view.
                this._list.Insert(pos, value);
                this.RSync();
            }
        }

        public int Count {
            get {
                if (this._list.Count == 0)
                    this.Sync();

                return this._list.Count;
            }
        }

        public void Add(List<T> list) {
            if (this._list.Count == 0)
                this.Sync();

            this._list.Add(list);
            this._sizeList.Add(list.Count);
            this._arrayList.AddRange(list);
        }

        private void Sync() {
            this._list.Clear();

            // Empty elements leave the nested view empty, whatever SizeList holds.
            if (this._arrayList.Count == 0 || this._arrayList.Count == 0)
                return;

            int l = 0, s = 0, e;
            while (s < this._sizeList.Count) {
                // Stops at the first size that would run past the elements or is zero or negative,
                // keeping the groups built so far: sizes [2,2] over [a,b,c] give [[a,b]].
                if (l + this._sizeList[s] > this._arrayList.Count)
                    return;

                e = this._sizeList[s];

                if (e <= 0) {
                    return;
                }

                List<T> l2 = new List<T>();
                l2.AddRange(this._arrayList.GetRange(l, this._sizeList[s]));
                this._list.Add(l2);

                l += this._sizeList[s];
                s++;
            }
        }

        private void RSync() {
            this._sizeList.Clear();
            this._arrayList.Clear();

            foreach (List<T> sub in this._list) {
                this._sizeList.Add(sub.Count);
                this._arrayList.AddRange(sub);
            }
        }
   }
}
