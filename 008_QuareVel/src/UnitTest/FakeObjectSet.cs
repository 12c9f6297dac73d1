/*
 * In-memory IObjectSet for tests, backed by a HashSet; queries run through a queryable view over
 * that same set, so later adds and removes show up in them.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Diagnostics.Contracts;

namespace QuareVel.UnitTest
{
    public class FakeObjectSet<T> : IObjectSet<T> where T : class
    {
        private readonly HashSet<T> data;
        private readonly IQueryable query;

        public FakeObjectSet() : this(new List<T>())
        {
        }

        public FakeObjectSet(IEnumerable<T> initialData)
        {
            // The HashSet drops duplicates using T's equality, so an item passed twice is stored
            // once.
            data = new HashSet<T>(initialData);
            query = data.AsQueryable();
        }

        public void AddObject(T item)
        {
            // Adding an item already present does nothing; AddObject and Attach behave the same.
            data.Add(item);
        }

        public void DeleteObject(T item)
        {
            // Removing an absent item does nothing; DeleteObject and Detach behave the same.
            data.Remove(item);
        }

        public void Attach(T item)
        {
            data.Add(item);
        }

        public void Detach(T item)
        {
            data.Remove(item);
        }

        Type IQueryable.ElementType
        {
            get
            {
                Contract.Ensures(Contract.Result<Type>() != null);
                // All three IQueryable members delegate to the view built in the constructor.
                return query.ElementType;
            }
        }

        System.Linq.Expressions.Expression IQueryable.Expression
        {
            get
            {
                Contract.Ensures(Contract.Result<System.Linq.Expressions.Expression>() != null);
                return query.Expression;
            }
        }

        IQueryProvider IQueryable.Provider
        {
            get
            {
                Contract.Ensures(Contract.Result<IQueryProvider>() != null);
                return query.Provider;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            Contract.Ensures(Contract.Result<System.Collections.IEnumerator>() != null);
            // Enumerates the set directly; HashSet order is unspecified, so tests should not rely
            // on item order.
            return data.GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            Contract.Ensures(Contract.Result<IEnumerator<T>>() != null);
            return data.GetEnumerator();
        }
    }
}
