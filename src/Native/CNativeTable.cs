using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe
{
    /// <summary>
    /// The one table implementation behind every native table: a growable native array of record
    /// pointers, with the name of the table's file and the kinds of its record's fields. Each table
    /// struct holds one as its first field; the table owns its records and their text.
    /// </summary>
    internal unsafe struct CNativeTable
    {
        private void** m_ppRecords;
        private int m_nCount;
        private int m_nCapacity;
        private int m_nRecordSize;

        // One letter a record field, in struct order: d double, i int, s text (a CharBuffer).
        private char* m_pszFields;

        // The file's name in the data folder, less ".txt".
        private char* m_pszName;

        private static readonly string s_strFolder =
            Path.Combine(Path.GetDirectoryName(typeof(CNativeTable).Assembly.Location), "Data");

        /// <summary>
        /// Allocates an empty table struct, TTable, whose first field is the CNativeTable.
        /// </summary>
        internal static TTable* Create<TTable, TRecord>(string name, string fields)
            where TTable : unmanaged
            where TRecord : unmanaged
        {
            TTable* pTable = (TTable*)Marshal.AllocHGlobal(sizeof(TTable));
            *pTable = default;
            CNativeTable* p = (CNativeTable*)pTable;
            p->m_nCapacity = 8;
            p->m_ppRecords = (void**)Marshal.AllocHGlobal(p->m_nCapacity * sizeof(void*));
            p->m_nRecordSize = sizeof(TRecord);
            p->m_pszFields = (char*)Marshal.StringToHGlobalUni(fields);
            p->m_pszName = (char*)Marshal.StringToHGlobalUni(name);
            return pTable;
        }

        internal int Count()
        {
            return m_nCount;
        }

        internal bool Add(void* pRecord)
        {
            if (m_nCount == m_nCapacity)
            {
                m_nCapacity *= 2;
                m_ppRecords = (void**)Marshal.ReAllocHGlobal((IntPtr)m_ppRecords, (IntPtr)(m_nCapacity * sizeof(void*)));
            }
            m_ppRecords[m_nCount++] = pRecord;
            return true;
        }

        internal void* At(int index)
        {
            return m_ppRecords[index];
        }

        internal void DeleteAt(int index)
        {
            Free(m_ppRecords[index]);
            m_nCount--;
            for (int i = index; i < m_nCount; i++)
            {
                m_ppRecords[i] = m_ppRecords[i + 1];
            }
        }

        internal void DeleteAll()
        {
            for (int i = 0; i < m_nCount; i++)
            {
                Free(m_ppRecords[i]);
            }
            m_nCount = 0;
        }

        /// <summary>
        /// The first record whose first field, a double, equals the value; null when none.
        /// </summary>
        internal void* FindFirst(double value)
        {
            for (int i = 0; i < m_nCount; i++)
            {
                if (*(double*)m_ppRecords[i] == value)
                {
                    return m_ppRecords[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the records with the file's; false, and the table as it was, when the file is
        /// missing or can't be read.
        /// </summary>
        internal bool Load()
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(FilePath());
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }

            List<IntPtr> records = new List<IntPtr>();
            foreach (string line in lines)
            {
                void* pRecord = Parse(line);
                if (pRecord == null)
                {
                    foreach (IntPtr p in records)
                    {
                        Free((void*)p);
                    }
                    return false;
                }
                records.Add((IntPtr)pRecord);
            }

            DeleteAll();
            foreach (IntPtr p in records)
            {
                Add((void*)p);
            }
            return true;
        }

        /// <summary>
        /// Writes every record to the file, one a line, creating the data folder.
        /// </summary>
        internal bool Save()
        {
            string[] lines = new string[m_nCount];
            for (int i = 0; i < m_nCount; i++)
            {
                byte*[] ppFields = FieldsOf(m_ppRecords[i]);
                string[] values = new string[ppFields.Length];
                for (int j = 0; j < ppFields.Length; j++)
                {
                    switch (m_pszFields[j])
                    {
                        case 'd': values[j] = (*(double*)ppFields[j]).ToString(CultureInfo.InvariantCulture); break;
                        case 'i': values[j] = (*(int*)ppFields[j]).ToString(CultureInfo.InvariantCulture); break;
                        default: values[j] = new string(((CharBuffer*)ppFields[j])->m_pszData); break;
                    }
                }
                lines[i] = string.Join('\t', values);
            }

            try
            {
                Directory.CreateDirectory(s_strFolder);
                File.WriteAllLines(FilePath(), lines);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        private string FilePath()
        {
            return Path.Combine(s_strFolder, new string(m_pszName) + ".txt");
        }

        /// <summary>
        /// A new record from one line of the file, or null when the line holds none.
        /// </summary>
        private void* Parse(string line)
        {
            void* pRecord = (void*)Marshal.AllocHGlobal(m_nRecordSize);
            new Span<byte>(pRecord, m_nRecordSize).Clear();
            byte*[] ppFields = FieldsOf(pRecord);
            // The last field takes the rest of the line, so a text may hold a tab.
            string[] values = line.Split('\t', ppFields.Length);
            bool bOk = values.Length == ppFields.Length;
            for (int j = 0; bOk && j < ppFields.Length; j++)
            {
                switch (m_pszFields[j])
                {
                    case 'd': bOk = double.TryParse(values[j], NumberStyles.Float, CultureInfo.InvariantCulture, out *(double*)ppFields[j]); break;
                    case 'i': bOk = int.TryParse(values[j], NumberStyles.Integer, CultureInfo.InvariantCulture, out *(int*)ppFields[j]); break;
                    default: ((CharBuffer*)ppFields[j])->m_pszData = (char*)Marshal.StringToHGlobalUni(values[j]); break;
                }
            }
            if (!bOk)
            {
                Free(pRecord);
                return null;
            }
            return pRecord;
        }

        /// <summary>
        /// Frees a record and the text it owns.
        /// </summary>
        private void Free(void* pRecord)
        {
            byte*[] ppFields = FieldsOf(pRecord);
            for (int j = 0; j < ppFields.Length; j++)
            {
                if (m_pszFields[j] == 's')
                {
                    Marshal.FreeHGlobal((IntPtr)((CharBuffer*)ppFields[j])->m_pszData);
                }
            }
            Marshal.FreeHGlobal((IntPtr)pRecord);
        }

        /// <summary>
        /// The address of each field of a record, each aligned to its own size as in the struct.
        /// </summary>
        private byte*[] FieldsOf(void* pRecord)
        {
            int nFields = new string(m_pszFields).Length;
            byte*[] ppFields = new byte*[nFields];
            int nOffset = 0;
            for (int j = 0; j < nFields; j++)
            {
                int nSize = m_pszFields[j] == 'i' ? sizeof(int) : 8;
                nOffset = (nOffset + nSize - 1) / nSize * nSize;
                ppFields[j] = (byte*)pRecord + nOffset;
                nOffset += nSize;
            }
            return ppFields;
        }
    }
}
