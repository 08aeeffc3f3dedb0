/*
 * Holds a 10×8 grid of two-character card values plus an ID, and converts it to and from an
 * encrypted binary form. Cells are addressed either by a two-character key such as "C5" or by
 * zero-based row and column. Both indexers pad one-character values with a leading zero and read
 * empty cells as "00". ToMemoryStream writes the SHA-1 hex of the password, then the AES-encrypted
 * ID, then the 80 cells row by row, each under its own key. The byte-array constructor reads the
 * same sequence back and checks the hash before decrypting anything.
 */
using System;
using System.IO;
using System.Text;
using BrasaVex.QQ.Helper.MBK.WP7.Helper;

namespace BrasaVex.QQ.Helper.MBK.WP7.Model
{
    class Card
    {
        /// <summary>
        /// Row-major store with rows 0–9 and columns 0–7; cells start null and read back as "00".
        /// </summary>
        string[,] m_store;

        /// <summary>
        /// The password hash read from stored data; only the loading constructor sets it.
        /// </summary>
        internal string EncryptPassWord { get; set; }

        internal string ID { get; set; }

        internal string this[string item]
        {
            get
            {
                // For "c5" the letter is upper-cased and becomes row 2, and '5' becomes column 4;
                // any other key length throws.
                if (item.Length == 2)
                {
                    // The digit '9' gives column 8, past the last index, and '0' gives -1, which
                    // Convert.ToByte rejects; both cases throw.
                    string tmpItemValue = m_store[ConvertCharToByte(item[0]), ConvertCharToNumber(item[1])];

                    if (string.IsNullOrEmpty(tmpItemValue))
                    {
                        return "00";
                    }

                    if (tmpItemValue.Length == 1)
                    {
                        return "0" + tmpItemValue;
                    }

                    return tmpItemValue;
                }

                throw new Exception("给定项目编号错误！");
            }
            set
            {
                if (item.Length == 2)
                {
                    // Empty values and values longer than two characters are stored as "00"; a
                    // null value throws on Length.
                    if (value.Length == 2)
                    {
                        m_store[ConvertCharToByte(item[0]), ConvertCharToNumber(item[1])] = value;
                    }
                    else if (value.Length == 1)
                    {
                        m_store[ConvertCharToByte(item[0]), ConvertCharToNumber(item[1])] = "0" + value;
                    }
                    else
                    {
                        m_store[ConvertCharToByte(item[0]), ConvertCharToNumber(item[1])] = "00";
                    }

                    return;
                }

                throw new Exception("给定项目编号错误！");
            }
        }

        /// <summary>
        /// Zero-based access used by serialization and the table view, with the same padding rules
        /// as the string indexer.
        /// </summary>
        internal string this[int row, int column]
        {
            get
            {
                string tmpItemValue = m_store[row, column];

                if (string.IsNullOrEmpty(tmpItemValue))
                {
                    return "00";
                }

                if (tmpItemValue.Length == 1)
                {
                    return "0" + tmpItemValue;
                }

                return tmpItemValue;
            }
            set
            {
                if (value.Length == 2)
                {
                    m_store[row, column] = value;
                }
                else if (value.Length == 1)
                {
                    m_store[row, column] = "0" + value;
                }
                else
                {
                    m_store[row, column] = "00";
                }

                return;
            }
        }

        internal Card()
        {
            m_store = new string[CardHelper.CountRow, CardHelper.CountColumn];
        }

        internal Card(byte[] data, string password)
        {
            m_store = new string[CardHelper.CountRow, CardHelper.CountColumn];

            MemoryStream stream = new MemoryStream(data);
            stream.Seek(0, SeekOrigin.Begin);
            BinaryReader reader = new BinaryReader(stream);

            try
            {
                string item = string.Empty;
                // BinaryReader strings are length-prefixed, so they must be read in the order
                // ToMemoryStream wrote them.
                EncryptPassWord = reader.ReadString();

                if (EncryptPassWord == SecurityHelper.SHA1Encrypt(password))
                {
                    item = reader.ReadString();
                    ID = SecurityHelper.AESDecrypt(item, password);

                    for (byte iRow = 0; iRow < CardHelper.CountRow; iRow++)
                    {
                        for (byte iCol = 0; iCol < CardHelper.CountColumn; iCol++)
                        {
                            // A cell that fails to read or decrypt is skipped and stays null, so
                            // it reads back as "00".
                            try
                            {
                                item = reader.ReadString();
                                // The per-cell key is the password plus the two-digit row and
                                // column; for example, "abc" at row 3, column 5 gives "abc0305".
                                this[iRow, iCol] = SecurityHelper.AESDecrypt(item, 
                                    string.Format("{0}{1}{2}", password, iRow.ToString("D2"), iCol.ToString("D2")));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                else
                {
                    // A hash mismatch stops loading before any value is decrypted.
                    throw new Exception("密码验证错误！");
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        private byte ConvertCharToByte(char ch)
        {
            ch = char.ToUpper(ch);
            // A character below 'A' gives a negative result, which makes Convert.ToByte throw
            // OverflowException.
            return Convert.ToByte(ch - 'A');
        }

        private byte ConvertCharToNumber(char ch)
        {
            return Convert.ToByte(ch - '1');
        }

        internal string Search(string str)
        {
            StringBuilder sb = new StringBuilder();

            // Input is read as consecutive two-character coordinates, so "A1C5" looks up A1 and
            // then C5 and joins the values with spaces.
            if ((str.Length % 2) != 0)
            {
                throw new Exception("坐标输入错误！");
            }

            try
            {
                for (int i = 0; i < str.Length; i += 2)
                {
                    sb.Append(this[str.Substring(i, 2)]);

                    if (i < str.Length - 1)
                    {
                        sb.Append(" ");
                    }
                }
            }
            catch
            {
                throw new Exception("坐标输入错误！");
            }

            return sb.ToString();
        }

        internal MemoryStream ToMemoryStream(string password)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);

            try
            {
                writer.Write(SecurityHelper.SHA1Encrypt(password));
                // A null ID is written as the encryption of an empty string, so loading always has
                // an ID entry to read.
                writer.Write(SecurityHelper.AESEncrypt(string.IsNullOrEmpty(ID) ? "" : ID, password));

                for (byte iRow = 0; iRow < CardHelper.CountRow; iRow++)
                {
                    for (byte iCol = 0; iCol < CardHelper.CountColumn; iCol++)
                    {
                        writer.Write(SecurityHelper.AESEncrypt(string.IsNullOrEmpty(this[iRow, iCol]) ? "00" : this[iRow, iCol], 
                            string.Format("{0}{1}{2}", password, iRow.ToString("D2"), iCol.ToString("D2"))));
                    }
                }

                writer.Flush();
                // Closing the writer also closes the stream, but MemoryStream.ToArray still works
                // afterwards, and that is how IOHelper reads it.
                writer.Close();
            }
            catch (Exception)
            {
                // Any failure here, including a per-cell key longer than 32 bytes, is replaced by
                // a generic save error.
                throw new Exception("保存失败！");
            }

            return stream;
        }
    }
}
