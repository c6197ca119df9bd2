/*
 * Wraps a caller's byte array and a length as the command text of a packet. setCommand joins a
 * category and one to three words with single spaces and writes the characters into the array from
 * index 0. parse turns the array back into space-separated words. The array is kept by reference,
 * so these writes land in the caller's buffer.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace MonitorNetwork
{
    public class VmcContainer : ISdcpContainer
    {
        /// <summary>
        /// Kept by reference from the constructor, so stringToData overwrites it in place and
        /// dataToString reads all of it.
        /// </summary>
        private byte[] data;

        private UInt16 length;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dt">データの配列</param>
        /// <param name="len">データの長さ</param>
        public VmcContainer(ref byte[] dt, UInt16 len)
        {
            data = dt;
            length = len;
        }

        /// <summary>
        /// データの長さ
        /// </summary>
        public UInt16 dataLength
        {
            // Assignments are ignored, and the length changes only through setCommand.
            set
            {
            }

            get
            {
                return length;
            }
        }

        /// <summary>
        /// 文字列をデータに変換して格納する
        /// </summary>
        /// <param name="str">文字列</param>
        private void stringToData(String str)
        {
            // The length is the character count; for example, a null category with cmd "ab" gives
            // " ab" and a length of 3. Bytes past that length keep their old values.
            length = (UInt16)str.Length;

            for (UInt16 i = 0; i < length; i++)
            {
                // The byte cast keeps only the low 8 bits of each character, and a string longer
                // than the array throws IndexOutOfRangeException.
                data[i] = (byte)str[i];
            }
        }

        /// <summary>
        /// データを文字列に変換する
        /// </summary>
        /// <returns>データの文字列</returns>
        private String dataToString()
        {
            // Decodes the whole array, not just the first length bytes, so any bytes left after
            // the command are part of the string.
            return System.Text.Encoding.ASCII.GetString(data);
        }

        /// <summary>
        /// 送るデータを、GET/SET文の文字列にして格納する
        /// </summary>
        /// <param name="category">カテゴリを取り扱う場合はカテゴリ名、空にしたい場合はnull</param>
        /// <param name="cmd">送りたいコマンドの文字列</param>
        public void setCommand(String category, String cmd)
        {
            // A null category joins as an empty string, so the text then starts with a space.
            String str = category;
            str += " ";
            str += cmd;

            stringToData(str);
        }

        /// <summary>
        /// 送るデータを、GET/SET文の文字列にして格納する
        /// </summary>
        /// <param name="category">カテゴリを取り扱う場合はカテゴリ名、空にしたい場合はnull</param>
        /// <param name="cmd">送りたいコマンドの文字列</param>
        /// <param name="cmd2">送りたいコマンドの文字列</param>
        public void setCommand(String category, String cmd, String cmd2)
        {
            String str = category;
            str += " ";
            str += cmd;
            str += " ";
            str += cmd2;

            stringToData(str);
        }

        /// <summary>
        /// 送るデータを、GET/SET文の文字列にして格納する
        /// </summary>
        /// <param name="category">カテゴリを取り扱う場合はカテゴリ名、空にしたい場合はnull</param>
        /// <param name="cmd">送りたいコマンドの文字列</param>
        /// <param name="cmd2">送りたいコマンドの文字列</param>
        /// <param name="cmd3">送りたいコマンドの文字列</param>
        public void setCommand(String category, String cmd, String cmd2, String cmd3)
        {
            String str = category;
            str += " ";
            str += cmd;
            str += " ";
            str += cmd2;
            str += " ";
            str += cmd3;

            stringToData(str);
        }


        /// <summary>
        /// データの配列を、文字列に分解する
        /// </summary>
        /// <param name="argList">分解された文字列の入る配列</param>
        /// <returns>文字数</returns>
        public int parse(out String[] argList)
        {
            String strData = dataToString();

            // 文字列の解析、コマンドの解析
            StringReader lineReader = new StringReader(strData);
            TextFieldParser parser;
            try
            {
                parser = new TextFieldParser(lineReader);
            }
            catch
            {
                // If the parser cannot be created, argList is left null and zero words are
                // reported.
                argList = null;
                return 0;
            }

            using (parser)
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(" ");
                // ReadFields reads only the first line of the text and returns null when there is
                // none, which makes the method return 0.
                argList = parser.ReadFields();
            }

            if(null == argList)
            {
                return 0;
            }
            else
            {
                return argList.Count();
            }
        }

    }
}
