/*
 * Wraps a native 336-byte TPDO redirect that is initialized with a reference to this object. Init
 * sets the CAN ID, gives each PmapObj its object ID with subindex 0, adds them to the PDO in array
 * order and then sets the type. Received replaces data with values read from every mapping, and
 * DeleteTpdo releases the TPDO, its handle and the redirect.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public partial class TPDOObj : IDisposable
	{
		private PmapObj[] pmapping;

		internal unsafe TPDOObjRedirect* tpdoRedirect;

		public int[] data;

		public void Init(int canID, PmapObj[] var, int[] objID, int type)
		{
			// Throws before any native call when the arrays differ in length, so the PDO is left
			// unchanged.
			if (var.Length != objID.Length)
			{
				throw new Exception("Error: Data array length does not match pmap array length");
			}
			Init((uint)canID);
			pmapping = var;
			for (int i = 0; i < pmapping.Length; i++)
			{
				pmapping[i].Init((ushort)objID[i], (byte)0);
				AddVar(pmapping[i]);
			}
			SetType((byte)type);
		}

		private int[] Read()
		{
			// The array always has four slots; with two mappings holding a and b the result is {a,
			// b, 0, 0}.
			int[] values = new int[4];
			lock (values)
			{
				for (int i = 0; i < pmapping.Length; i++)
				{
					values[i] = pmapping[i].Read();
				}
			}
			return values;
		}

		internal void Received()
		{
			// Assigns a new array instead of filling the old one, so an array a caller already
			// holds is not changed.
			data = Read();
		}

		public unsafe TPDOObj()
		{
			TPDOObjRedirect* ptr = (TPDOObjRedirect*)Module1.@new(336uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					tpdoRedirect = Module1.TpdoObjRedirectInit(ptr, this);
					success = true;
				}
				else
				{
					tpdoRedirect = null;
					success = true;
				}
			}
			finally
			{
				if (!success)
				{
					Module1.delete(ptr, 336uL);
				}
			}
		}

		private unsafe string getString(Error* err)
		{
			return new string(err->text);
		}

		internal unsafe void Init(uint canID)
		{
			CML.CML.PdoSetId(&tpdoRedirect->tpdo.pdo, canID);
		}

		internal unsafe void AddVar(PmapObj var)
		{
			Error* err = CML.CML.PdoAddVar(&tpdoRedirect->tpdo.pdo, var.getPointer());
			if (err != null)
			{
				throw new Exception(getString(err));
			}
		}

		internal unsafe void SetType(byte type)
		{
			CML.CML.PdoSetType(&tpdoRedirect->tpdo.pdo, type);
		}

		/// <summary>
		/// Leaves the network the PDO was joined to, then frees the handle slot and the redirect.
		/// </summary>
		private unsafe void DeleteTpdo()
		{
			if (tpdoRedirect != null)
			{
				CML.CML.TpdoRelease(&tpdoRedirect->tpdo);
				Module1.FreeTpdoHandle(&tpdoRedirect->obj);
				Module1.delete(tpdoRedirect);
				tpdoRedirect = null;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteTpdo();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
