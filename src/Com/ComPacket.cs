/*
 * Turns one raw device packet into a tag byte and an optional value array. The constructor reads a
 * two-byte head, a length byte at offset 2 and a little-endian 16-bit code from offsets 3 and 4,
 * then branches on that code to choose mTag, adjust mLen and fill mVal. Input that is null,
 * shorter than six bytes or matches no branch leaves mTag at 0. Callers read the outcome through
 * GetTag and GetVal, or build a packet by hand with SetTag and SetVal.
 */
using NoPass.Utils;
using System.Runtime.CompilerServices;

namespace NoPass.Com
{
	internal class ComPacket
	{
		private byte[] mHead;

		private byte mTag = 0;

		private byte mLen = 0;

		private byte[] mVal;

		public ComPacket()
		{
		}

		public ComPacket(byte[] pack)
		{
			ushort num = 0;
			if (pack == null || pack.Length < 6)
			{
				return;
			}
			this.mHead = new byte[2];
			for (int i = 0; i < 2; i++)
			{
				this.mHead[i] = pack[i];
			}
			this.mLen = pack[2];
			// Example: pack[3]=0x1B and pack[4]=0x05 give 0x051B, which is 1307.
			num = (ushort)((int)pack[3] + ((int)pack[4] << 8));
			if (1307 == num)
			{
				if (0 == pack[5] && this.mLen > 8 && pack.Length > 11)
				{
					// The length byte counts eight bytes ahead of the payload, which begins at
					// offset 11; the check below keeps mLen payload bytes within the array.
					this.mLen = (byte)(mLen - 8);
					if (18 == pack[9])
					{
						if (this.mLen > pack.Length - 11)
						{
							this.mLen = 0;
							return;
						}
						mTag = 35;
						mVal = new byte[mLen];
						var j = 0;
						while (j < mLen )
						{
							mVal[j] = pack[j + 11];
                            j++;
						}
					}
					else
					{
						if (26 == pack[9])
						{
							if (pack[11] == 1)
							{
								this.mTag = 41;
								return;
							}
							this.mTag = 48;
							return;
						}
					}
				}
				else
				{
					this.mLen = 0;
				}
			}
			else
			{
				if (1549 == num)
				{
					if (pack.Length > 15 && 171 == pack[12] && 134 == pack[13] && 0 == pack[5] && 0 == pack[7])
					{
						this.mTag = 33;
						// mVal is a 32-byte zeroed buffer: bytes 0-6 come from pack[8..14], and a
						// 0-terminated field follows from index 7.
						this.mVal = new byte[32];
						for (int j = 0; j < 32; j++)
						{
							this.mVal[j] = 0;
						}
						for (int j = 0; j < 7; j++)
						{
							this.mVal[j] = pack[j + 8];
						}
						int i = 16;
						int num2 = pack.Length - 16;
						int result = 2;
						int num3;
						// Walks length-prefixed records from offset 16, with pack[i] as a length
						// and pack[i+1] as a type. A type-9 record is copied into mVal at 7 and
						// sets result to 100. Otherwise the counter runs 2, 1, 0, so at most three
						// records are examined.
						do
						{
							if (num2 > 4 && i + 1 < pack.Length && pack[i] > 0)
							{
								if (pack[i + 1] != 9)
								{
									num2 -= (int)pack[i];
									i += pack[i] + 1;
								}
								else
								{
									int j;
									// The bound stops at 24 bytes, so the terminator lands no
									// later than index 31.
									for (j = 0; j < (int)pack[i] - 1 && j + 7 < this.mVal.Length - 1 && i + 2 + j < pack.Length; j++)
									{
										this.mVal[j + 7] = pack[i + 2 + j];
									}
									this.mVal[j + 7] = 0;
									result = 100;
									break;
								}
							}
							num3 = result;
							result = num3 - 1;
						}
						while (num3 > 0);
						// When no type-9 record was found, a fixed 0-terminated placeholder is
						// written at index 7.
						if (result != 100)
						{
							this.mVal[7] = 117;
							this.mVal[8] = 110;
							this.mVal[9] = 107;
							this.mVal[10] = 110;
							this.mVal[11] = 111;
							this.mVal[12] = 119;
							this.mVal[13] = 0;
						}
					}
					else
					{
						this.mLen = 0;
					}
				}
				else
				{
					if (1537 == num)
					{
						this.mTag = 37;
						this.mLen = 0;
					}
					else
					{
						if (1663 == num)
						{
							if (pack.Length > 7 && 5 == pack[6] && 254 == pack[7])
							{
								this.mTag = 38;
							}
							this.mLen = 0;
						}
						else
						{
							if (1541 == num || 1542 == num)
							{
								if (0 == pack[5])
								{
									this.mTag = 34;
									this.mVal = new byte[1];
									// The value is 0 for code 1541 and 1 for code 1542.
									this.mVal[0] = (byte)(num - 1541);
								}
								else
								{
									this.mLen = 0;
								}
							}
							else
							{
								if (1297 == num)
								{
									if (26 == pack[5])
									{
										this.mTag = 39;
									}
									this.mLen = 0;
								}
								else
								{
									if (1285 == num)
									{
										if (26 == pack[5])
										{
											this.mTag = 49;
										}
										this.mLen = 0;
									}
								}
							}
						}
					}
				}
			}
		}

		public byte GetTag()
		{
			return this.mTag;
		}

		public void SetTag(byte tag)
		{
			this.mTag = tag;
		}

		/// <summary>
		/// Returns the internal array itself, or null when the packet carried no value.
		/// </summary>
		public byte[] GetVal()
		{
			return this.mVal;
		}

		public void SetVal(byte[] val)
		{
			this.mVal = new byte[val.Length];
			for (int i = 0; i < val.Length; i++)
			{
				this.mVal[i] = val[i];
			}
		}
	}
}
