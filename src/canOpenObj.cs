/*
 * Opens a CAN card and a CANopen network on it from a port name and bit rate, which default to
 * CAN0 at 1000K. Initialize uses OpenCanCard, which tries Elrivo, Kvaser, Ixxat V3 and then Ixxat
 * and keeps the first card that opens; if none opens it throws, otherwise CanOpen builds the
 * network on that card. PortName and BitRate take effect only when set before Initialize. Dispose
 * deletes the network before the card.
 */
using System;
using System.Runtime.InteropServices;
using CML;

namespace CMLCOMLib
{
	public partial class canOpenObj : IDisposable
	{
		private int bitRate;

		private string portName;

		public unsafe CanInterface* cmlCan;

		public unsafe CanOpen* cmlCanOpen;

		private unsafe CanInterface* OpenCanCard(int bitRate)
		{
			// Each later kind is tried only while every earlier one returned null; the result
			// stays null when all four fail.
			CanInterface* card = OpenElrivo(bitRate);
			if (card == null)
			{
				card = OpenKvaser(bitRate);
			}
			if (card == null)
			{
				card = OpenIxxatV3(bitRate);
			}
			if (card == null)
			{
				card = OpenIxxat(bitRate);
			}
			return card;
		}

		private unsafe CanInterface* OpenElrivo(int bitRate)
		{
			return OpenCard(CAN_CARD.ELRIVO, bitRate);
		}

		private unsafe CanInterface* OpenKvaser(int bitRate)
		{
			return OpenCard(CAN_CARD.KVASER, bitRate);
		}

		private unsafe CanInterface* OpenIxxatV3(int bitRate)
		{
			return OpenCard(CAN_CARD.IXXAT_V3, bitRate);
		}

		private unsafe CanInterface* OpenIxxat(int bitRate)
		{
			return OpenCard(CAN_CARD.IXXAT, bitRate);
		}

		/// <summary>
		/// Opens a card of this kind at portName and the bit rate, or returns null when there is none.
		/// </summary>
		private unsafe CanInterface* OpenCard(CAN_CARD kind, int bitRate)
		{
			// Copies portName to an unmanaged ANSI string for the native call and frees it as soon
			// as CanCardOpen returns.
			IntPtr port = Marshal.StringToHGlobalAnsi(portName);
			CanInterface* card = CML.CML.CanCardOpen(kind, (sbyte*)port.ToPointer(), bitRate);
			Marshal.FreeHGlobal(port);
			return card;
		}

		/// <summary>
		/// Opens the CAN card at PortName and BitRate and the CANopen network on it.
		/// </summary>
		public unsafe void Initialize()
		{
			cmlCan = OpenCanCard(bitRate);
			if (cmlCan == null)
			{
				throw new Exception("Error: No CAN card opens on port " + portName + " at " + bitRate + " bit/s");
			}
			cmlCanOpen = CML.CML.CanOpen(cmlCan);
		}

		private unsafe void DeleteNetwork()
		{
			CML.CML.delete(cmlCanOpen);
			CML.CML.delete(cmlCan);
			cmlCanOpen = null;
			cmlCan = null;
		}

		public unsafe canOpenObj()
		{
			// Held as an int; BitRate casts it back to CML_BIT_RATES without a range check.
			bitRate = (int)CML_BIT_RATES.BITRATE_1000K;
			portName = "CAN0";
			cmlCan = null;
		}

		public unsafe void Close()
		{
			// Closes the network through cmlCanOpen, so it takes effect only after Initialize has
			// set that pointer.
			Module1.CanOpenClose(cmlCanOpen);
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
				DeleteNetwork();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
