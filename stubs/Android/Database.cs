// Stand-in for the Android platform: Android.Database (cursors).
using System;
using System.Collections.Generic;

namespace Android.Database
{
    public partial interface ICursor : Android.Runtime.IJavaObject
    {
        bool MoveToFirst();
        int GetColumnIndex(string columnName);
        int GetInt(int columnIndex);
        void Close();
    }

    /// <summary>A cursor over rows held in memory.</summary>
    internal sealed class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows;
        int position = -1;

        public MatrixCursor(string[] columnNames, IEnumerable<object[]> rows)
        {
            columns = columnNames;
            this.rows = new List<object[]>(rows);
        }

        public bool MoveToFirst()
        {
            position = 0;
            return rows.Count > 0;
        }

        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);

        /// <summary>
        /// Reading before MoveToFirst uses index -1 and throws ArgumentOutOfRangeException here,
        /// where Android throws CursorIndexOutOfBoundsException.
        /// </summary>
        public int GetInt(int columnIndex) => Convert.ToInt32(rows[position][columnIndex]);

        public void Close() => rows.Clear();
    }
}
