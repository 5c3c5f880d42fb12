using System;
using CML;

namespace CMLCOMLib
{
	public partial class canOpenObj : IDisposable
	{
		private int bitRate;

		private string portName;

		public unsafe CanInterface* cmlCan;

		public unsafe CanOpen* cmlCanOpen;

		/// <summary>
		/// Tries each card driver in this fixed order and returns the first one that opens; returns
		/// null when none of the four does.
		/// </summary>
		private unsafe CanInterface* OpenCanCard(int bitRate)
		{
			CanInterface* ptr = (CanInterface*)OpenElrivo(bitRate);
			CanInterface* result;
			if (ptr == null)
			{
				ptr = (CanInterface*)OpenKvaser(bitRate);
				if (ptr == null)
				{
					ptr = (CanInterface*)OpenIxxatV3(bitRate);
					result = (ptr == null ? ((CanInterface*)OpenIxxat(bitRate)) : ptr);
				}
				else
				{
					result = ptr;
				}
			}
			else
			{
				result = ptr;
			}
			return result;
		}

		public unsafe canOpenObj()
		{
			// Defaults are 1000000 bit/s on port CAN0 until BitRate or PortName is set.
			bitRate = 1000000;
			portName = "CAN0";
			cmlCan = null;
		}

		public unsafe void Close()
		{
			Module1.fxu(cmlCanOpen);
		}

		public CML_BIT_RATES BitRate
		{
			get
			{
				return (CML_BIT_RATES)bitRate;
			}
			set
			{
				bitRate = (int)value;
			}
		}

		public string PortName
		{
			get
			{
				return portName;
			}
			set
			{
				portName = value;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ima();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
