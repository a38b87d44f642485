/*
 * Frees records by hand and exposes the table calls of six material kinds that take the typed
 * manager pointer directly. Each destructor first releases whatever text the record owns, then the
 * record's own block when asked. So one allocation pattern, Marshal.AllocHGlobal for records and
 * Marshal.StringToHGlobalUni for text, runs from creation through table ownership to freeing. A
 * record a table owns is freed by that table, so it must not also go through these destructors or
 * delete.
 */
using System;
using System.Runtime.InteropServices;

namespace Welvivio.Pipe
{
    /// <summary>
    /// The records' deleting destructors and text, and the calls of the Cable, Casing, DoubleTrench,
    /// DuctBank, Insulation and PipeBlock material tables.
    /// </summary>
    internal static unsafe class Module1
    {
        // Deleting destructors: free the text the record owns, then the record itself when
        // flags & 1; return the record.
        public static void* DeletingDestructor(PIPE_RULE_COVER_MATERIAL* p, uint flags) { return Destroy(p, flags); }
        /// <summary>
        /// Numeric records like this one take the Destroy path alone because they own no text.
        /// </summary>
        public static void* DeletingDestructor(PIPE_RULE_DIAMETER_COVER_MATERIAL* p, uint flags) { return Destroy(p, flags); }
        public static void* DeletingDestructor(PIPE_RULE_DIAMETER_MATERIAL* p, uint flags) { return Destroy(p, flags); }
        public static void* DeletingDestructor(PIPE_RULE_DIAMETER_SLOPE* p, uint flags) { return Destroy(p, flags); }
        public static void* DeletingDestructor(PIPE_RULE_HORIZONTAL_CLEARANCE* p, uint flags) { return Destroy(p, flags); }
        public static void* DeletingDestructor(PIPE_RULE_RAINWATER_CALC* p, uint flags) { return Destroy(p, flags); }
        /// <summary>
        /// The text field is the first and only field in each of these records. The record's
        /// address is therefore also the CharBuffer's address, and the cast reaches its string
        /// pointer.
        /// </summary>
        public static void* DeletingDestructor(PIPE_RULE_MATERIAL_FOUNDATION* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(PIPE_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(TRENCH_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(CABLE_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(CABLE_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(CASING_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(DOUBLE_TRENCH_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(DOUBLE_TRENCH_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(DUCT_BANK_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(DUCT_BANK_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(INSULATION_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(PIPE_BLOCK_MATERIAL* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }
        public static void* DeletingDestructor(PIPE_BLOCK_SIZE* p, uint flags) { return DestroyText((CharBuffer*)p, flags); }

        /// <summary>
        /// Frees the string before the record, since the CharBuffer lives inside the record's block
        /// and cannot be read once that block is released. A zero string pointer passed to
        /// Marshal.FreeHGlobal does nothing.
        /// </summary>
        private static void* DestroyText(CharBuffer* p, uint flags)
        {
            Marshal.FreeHGlobal((IntPtr)p->m_pszData);
            return Destroy(p, flags);
        }

        /// <summary>
        /// Only bit 0 of flags frees the block: flags 1 or 3 free it, while 0 or 2 leave it to the
        /// caller. The same address is returned either way, so after a free it may be compared but
        /// not read.
        /// </summary>
        private static void* Destroy(void* p, uint flags)
        {
            if ((flags & 1) != 0)
            {
                Marshal.FreeHGlobal((IntPtr)p);
            }
            return p;
        }

        /// <summary>
        /// Frees a record that holds no text.
        /// </summary>
        public static void delete(void* p)
        {
            // Always passes flag 1 but frees no text. For a record that holds a string, the string
            // stays allocated unless the record goes through its DeletingDestructor with flags 1
            // instead.
            Destroy(p, 1);
        }

        public static char* GetString(CharBuffer* p)
        {
            // Returns the record's own string pointer, not a copy. It stays valid only until the
            // record is freed by its table or by its destructor.
            return p->m_pszData;
        }

        /// <summary>
        /// Unlike HyFuncMgd, these take the typed manager pointer. Here p-&gt;m_table names the
        /// table in place, so each call changes the manager's own table without a cast or ref
        /// accessor.
        /// </summary>
        public static int CableMaterialManager_GetMaterialCount(CCableMaterialManager* p) { return p->m_table.Count(); }
        /// <summary>
        /// The table takes over the record and its text and frees both later, so both must come
        /// from the HGlobal allocators.
        /// </summary>
        public static bool CableMaterialManager_AddMaterial(CCableMaterialManager* p, CABLE_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        /// <summary>
        /// The index must lie in 0 to the count minus 1. The pointer is the stored record and
        /// dangles after that record is deleted or a load succeeds.
        /// </summary>
        public static CABLE_MATERIAL* CableMaterialManager_GetMaterialAt(CCableMaterialManager* p, int index) { return (CABLE_MATERIAL*)p->m_table.At(index); }
        /// <summary>
        /// Later records move down one slot, so an index held from before the delete may now name
        /// the next material.
        /// </summary>
        public static void CableMaterialManager_DeleteMaterialAt(CCableMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void CableMaterialManager_DeleteAllMaterial(CCableMaterialManager* p) { p->m_table.DeleteAll(); }
        /// <summary>
        /// Each file line is one material, so a name saved with a line break in it loads back as
        /// two materials. A blank line loads as a material with an empty name.
        /// </summary>
        public static bool CableMaterialManager_Load(CCableMaterialManager* p) { return p->m_table.Load(); }
        public static bool CableMaterialManager_Save(CCableMaterialManager* p) { return p->m_table.Save(); }

        public static CCableMaterialManager* HyCableMaterialManager(CCableMaterialManager.CableType cableType)
        {
            // Each cable type value gets its own file, as CableMaterial.3.txt for a type whose
            // value is 3.
            return CNativeTable.Create<CCableMaterialManager, CABLE_MATERIAL>("CableMaterial." + (int)cableType, "s");
        }

        public static int CasingMaterialManager_GetMaterialCount(CCasingMaterialManager* p) { return p->m_table.Count(); }
        public static bool CasingMaterialManager_AddMaterial(CCasingMaterialManager* p, CASING_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static CASING_MATERIAL* CasingMaterialManager_GetMaterialAt(CCasingMaterialManager* p, int index) { return (CASING_MATERIAL*)p->m_table.At(index); }
        public static void CasingMaterialManager_DeleteMaterialAt(CCasingMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void CasingMaterialManager_DeleteAllMaterial(CCasingMaterialManager* p) { p->m_table.DeleteAll(); }
        /// <summary>
        /// A successful load frees every record and its text first, so any pointer from
        /// CasingMaterialManager_GetMaterialAt or GetString taken before it no longer points at a
        /// live record.
        /// </summary>
        public static bool CasingMaterialManager_Load(CCasingMaterialManager* p) { return p->m_table.Load(); }
        public static bool CasingMaterialManager_Save(CCasingMaterialManager* p) { return p->m_table.Save(); }

        public static CCasingMaterialManager* HyCasingMaterialManager()
        {
            // With no type suffix, every casing table made here reads and writes the one
            // CasingMaterial.txt, so the last Save wins.
            return CNativeTable.Create<CCasingMaterialManager, CASING_MATERIAL>("CasingMaterial", "s");
        }

        public static int DoubleTrenchMaterialManager_GetMaterialCount(CDoubleTrenchMaterialManager* p) { return p->m_table.Count(); }
        public static bool DoubleTrenchMaterialManager_AddMaterial(CDoubleTrenchMaterialManager* p, DOUBLE_TRENCH_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static DOUBLE_TRENCH_MATERIAL* DoubleTrenchMaterialManager_GetMaterialAt(CDoubleTrenchMaterialManager* p, int index) { return (DOUBLE_TRENCH_MATERIAL*)p->m_table.At(index); }
        public static void DoubleTrenchMaterialManager_DeleteMaterialAt(CDoubleTrenchMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void DoubleTrenchMaterialManager_DeleteAllMaterial(CDoubleTrenchMaterialManager* p) { p->m_table.DeleteAll(); }
        /// <summary>
        /// Fails and keeps the current materials if the file is missing or unreadable; it never
        /// leaves the table half loaded.
        /// </summary>
        public static bool DoubleTrenchMaterialManager_Load(CDoubleTrenchMaterialManager* p) { return p->m_table.Load(); }
        public static bool DoubleTrenchMaterialManager_Save(CDoubleTrenchMaterialManager* p) { return p->m_table.Save(); }

        public static CDoubleTrenchMaterialManager* HyDoubleTrenchMaterialManager()
        {
            // One shared DoubleTrenchMaterial.txt for every table made here, with a single text
            // field taking the whole line.
            return CNativeTable.Create<CDoubleTrenchMaterialManager, DOUBLE_TRENCH_MATERIAL>("DoubleTrenchMaterial", "s");
        }

        public static int DuctBankMaterialManager_GetMaterialCount(CDuctBankMaterialManager* p) { return p->m_table.Count(); }
        public static bool DuctBankMaterialManager_AddMaterial(CDuctBankMaterialManager* p, DUCT_BANK_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static DUCT_BANK_MATERIAL* DuctBankMaterialManager_GetMaterialAt(CDuctBankMaterialManager* p, int index) { return (DUCT_BANK_MATERIAL*)p->m_table.At(index); }
        public static void DuctBankMaterialManager_DeleteMaterialAt(CDuctBankMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void DuctBankMaterialManager_DeleteAllMaterial(CDuctBankMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool DuctBankMaterialManager_Load(CDuctBankMaterialManager* p) { return p->m_table.Load(); }
        /// <summary>
        /// Save creates the Data folder if needed and returns false on an IO or access error, in
        /// which case the file may be unchanged or partly written.
        /// </summary>
        public static bool DuctBankMaterialManager_Save(CDuctBankMaterialManager* p) { return p->m_table.Save(); }

        public static CDuctBankMaterialManager* HyDuctBankMaterialManager()
        {
            // One shared DuctBankMaterial.txt for every table made here; each line, tabs included,
            // is one name.
            return CNativeTable.Create<CDuctBankMaterialManager, DUCT_BANK_MATERIAL>("DuctBankMaterial", "s");
        }

        public static int InsulationMaterialManager_GetMaterialCount(CInsulationMaterialManager* p) { return p->m_table.Count(); }
        public static bool InsulationMaterialManager_AddMaterial(CInsulationMaterialManager* p, INSULATION_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static INSULATION_MATERIAL* InsulationMaterialManager_GetMaterialAt(CInsulationMaterialManager* p, int index) { return (INSULATION_MATERIAL*)p->m_table.At(index); }
        public static void InsulationMaterialManager_DeleteMaterialAt(CInsulationMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void InsulationMaterialManager_DeleteAllMaterial(CInsulationMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool InsulationMaterialManager_Load(CInsulationMaterialManager* p) { return p->m_table.Load(); }
        public static bool InsulationMaterialManager_Save(CInsulationMaterialManager* p) { return p->m_table.Save(); }

        public static CInsulationMaterialManager* HyInsulationMaterialManager()
        {
            // One shared InsulationMaterial.txt for every table made here; each line, tabs
            // included, is one name.
            return CNativeTable.Create<CInsulationMaterialManager, INSULATION_MATERIAL>("InsulationMaterial", "s");
        }

        public static int PipeBlockMaterialManager_GetMaterialCount(CPipeBlockMaterialManager* p) { return p->m_table.Count(); }
        public static bool PipeBlockMaterialManager_AddMaterial(CPipeBlockMaterialManager* p, PIPE_BLOCK_MATERIAL* pRecord) { return p->m_table.Add(pRecord); }
        public static PIPE_BLOCK_MATERIAL* PipeBlockMaterialManager_GetMaterialAt(CPipeBlockMaterialManager* p, int index) { return (PIPE_BLOCK_MATERIAL*)p->m_table.At(index); }
        public static void PipeBlockMaterialManager_DeleteMaterialAt(CPipeBlockMaterialManager* p, int index) { p->m_table.DeleteAt(index); }
        public static void PipeBlockMaterialManager_DeleteAllMaterial(CPipeBlockMaterialManager* p) { p->m_table.DeleteAll(); }
        public static bool PipeBlockMaterialManager_Load(CPipeBlockMaterialManager* p) { return p->m_table.Load(); }
        public static bool PipeBlockMaterialManager_Save(CPipeBlockMaterialManager* p) { return p->m_table.Save(); }

        public static CPipeBlockMaterialManager* HyPipeBlockMaterialManager()
        {
            // One shared PipeBlockMaterial.txt for every table made here; each line, tabs
            // included, is one name.
            return CNativeTable.Create<CPipeBlockMaterialManager, PIPE_BLOCK_MATERIAL>("PipeBlockMaterial", "s");
        }
    }
}
