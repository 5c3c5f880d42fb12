using System;
using CML;

namespace CMLCOMLib
{
	public partial class RPDOObj : IDisposable
	{
		private uint netRef;

		private PmapObj[] pmapping;

		internal unsafe RPDO* cmlRPDO;

		/// <summary>
		/// Lengths must match. Each objID[i] maps var[i] at subindex 0, added after the CAN ID and
		/// before the type.
		/// </summary>
		public void Init(int canID, PmapObj[] var, int[] objID, int type)
		{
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

		internal void SetNetRef(uint networkRef)
		{
			netRef = networkRef;
		}

		/// <summary>
		/// index is a bit mask selecting which mapped values to write, from bit 0 for data[0] to
		/// bit 3 for data[3]; higher bits are out of range. For example, 5 writes data[2] and data[0].
		/// </summary>
		public void SendData(int[] data, int index)
		{
			PmapObj[] array = pmapping;
			int count = Math.Min(array.Length, 4);
			// With three mappings, the highest accepted index is 2^3 - 1 = 7.
			int maxIndex = (int)(Math.Pow(2.0, (double)count) - 1.0);
			if (index <= maxIndex && index >= 0)
			{
				int rest;
				if ((rest = index - 8) >= 0)
				{
					index = rest;
					array[3].Write(data[3]);
				}
				if ((rest = index - 4) >= 0)
				{
					index = rest;
					pmapping[2].Write(data[2]);
				}
				if ((rest = index - 2) >= 0)
				{
					index = rest;
					pmapping[1].Write(data[1]);
				}
				if (index - 1 >= 0)
				{
					pmapping[0].Write(data[0]);
				}
				// Transmits even when index is 0 and nothing was written, using the reference
				// stored by SetNetRef.
				LockRefAndTransmit(netRef);
			}
			else
			{
				throw new Exception("Error: Index out of range");
			}
		}

		public unsafe RPDOObj()
		{
			cmlRPDO = CML.CML.RPDO();
		}

		private unsafe string getString(Error* err)
		{
			return new string(err->text);
		}

		internal unsafe void Init(uint canID)
		{
			CML.CML.PdoSetId(&cmlRPDO->pdo, canID);
		}

		internal unsafe void AddVar(PmapObj var)
		{
			Error* err = CML.CML.PdoAddVar(&cmlRPDO->pdo, var.getPointer());
			if (err != null)
			{
				throw new Exception(getString(err));
			}
		}

		internal unsafe void SetType(byte type)
		{
			CML.CML.PdoSetType(&cmlRPDO->pdo, type);
		}

		/// <summary>
		/// Finds the network by its reference and sends the PDO on it; a reference to no open network
		/// is an error.
		/// </summary>
		internal unsafe void LockRefAndTransmit(uint networkRef)
		{
			Error* err = CML.CML.RpdoTransmit(cmlRPDO, CML.CML.NetworkFromRef(networkRef));
			if (err != null)
			{
				throw new Exception(getString(err));
			}
		}

		private unsafe void DeleteRpdo()
		{
			CML.CML.delete(cmlRPDO);
			cmlRPDO = null;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteRpdo();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
