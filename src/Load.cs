/*
 * Checks a local key file and returns a status code. The file holds one binary-digit string per
 * line; each string becomes one byte, and the bytes are read as ASCII text and cut into
 * 92-character rows. Each value is found in two hops: a two-digit row number, then a two-digit
 * column taken from characters 2-3 of that row, then the two-digit value at that column. ReadFile
 * uses these lookups to read an expiry date and to rebuild two identifiers, which it compares with
 * the processor ID and the C: volume serial read through WMI. The constructor runs ReadFile once
 * and stores the code in Succeed, while ReadFile1 repeats the same steps on another file name and
 * returns the decoded values instead of a code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;

namespace MathLib
{
    public class Load
    {
        /// <summary>
        /// Holds the code from ReadFile. It is -1 when the date is not past and both identifiers
        /// match, 1 for a missing file, 2 for empty text, 3 when expired, 4 when the date is valid
        /// but an identifier differs, and 6 when the date fields parse but form no real date.
        /// Otherwise it is the decoded text length, or 0 when decoding throws. Codes 1 to 4 are the
        /// keys of the message dictionary in cErrorTrapping.
        /// </summary>
        public int Succeed = 0;

        public Load()
        {
            Succeed = ReadFile();
        }

        /// <summary>
        /// Every exception inside the try is caught, and the method returns whatever bread held
        /// when it threw, so callers only ever see a code and never an exception.
        /// </summary>
        private int ReadFile()
        {
            string fileName = "acwingk.xml";
            // Added to each value that is read as a character, so a stored 34 becomes (char)65.
            int i = 31;
            List<string> lines;
            // Updated step by step as the checks pass, so its value at the moment of a throw
            // becomes the returned code.
            int bread = 0;
            DateTime datum = new DateTime();
            string Serial = "";
            string Serial1 = "";
            try
            {
                if (File.Exists(fileName))
                {
                    lines = File.ReadLines(fileName).ToList();

                    var byteList = new List<byte>();
                    // Each line must be a base-2 string that fits in one byte; otherwise
                    // Convert.ToByte throws and the catch returns 0.
                    foreach (var c in File.ReadLines(fileName))
                    {
                        byteList.Add(Convert.ToByte(c, 2));
                    }
                    string text = Encoding.ASCII.GetString(byteList.ToArray());
                    if (text.Length > 0)
                    {
                        // Integer division drops any trailing partial row: 100 characters give one
                        // row, and fewer than 92 give none.
                        lines = Enumerable.Range(0, text.Length / 92).Select(j => text.Substring(j * 92, 92)).ToList();
                        // Returned as is when the date lookup fails; for example, 50 characters of
                        // text give no rows, so the method returns 50.
                        bread = text.Length;

                        int k;
                        int k1;
                        int date1;
                        int date2;
                        int date3;
                        int n;
                        // Characters 14-15, 16-17 and 18-19 of row 1 give 1-based row numbers for
                        // day, month and two-digit year. Hence k - 1, and the column k1 is also
                        // 1-based. A file with only one row throws on lines[1], and the catch
                        // returns the text length.
                        if (lines.Any() && int.TryParse(lines[1].Substring(14, 2), out k) &&
                            int.TryParse(lines[k - 1].Substring(2, 2), out k1) &&
                            int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out date1) &&
                            int.TryParse(lines[1].Substring(16, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) &&
                            int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out date2) &&
                            int.TryParse(lines[1].Substring(18, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) &&
                            int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out date3))
                        {
                            // Set before the DateTime constructor, so a day or month that does not
                            // exist makes it throw, and the catch returns 6.
                            bread = 6;
                            datum = new DateTime(date3 + 2000, date2, date1);
                            // The expiry day itself still passes, because the comparison uses <=.
                            if (DateTime.Today <= datum)
                            {
                                // Stays 4 unless both identifiers match further down.
                                bread = 4;
                                // Rows are always 92 characters, so j runs from 36 to 66 in steps
                                // of 2, giving 16 pairs. Pairs at 36-50 and at 64 are turned into
                                // characters; pairs at 52-62 and at 66 are appended as decimal
                                // numbers.
                                for (int j = lines[0].Length - 56; j < lines[0].Length - 24; j += 2)
                                {
                                    if (j < lines[0].Length - 40 || j == lines[0].Length - 28)
                                    {
                                        if (int.TryParse(lines[0].Substring(j, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                            Serial += ((char)(n + i)).ToString();
                                    }
                                    else
                                    {
                                        if (int.TryParse(lines[0].Substring(j, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                            Serial += n.ToString();
                                    }
                                    // Only checked at the last pair (66), once Serial is complete,
                                    // so the second loop runs at most once.
                                    if (j == lines[0].Length - 26 && Serial == GetProcessorID())
                                    {
                                        // o runs from 76 to 90, giving 8 pairs. A selector
                                        // character at o - 15 + trunc((91 - o) / 2) decides each
                                        // pair's kind: position 68 for o = 76, 69 for o = 78, and
                                        // so on up to 75 for o = 90. A "9" there means the pair is
                                        // a character; anything else means it is a number.
                                        for (int o = lines[0].Length - 16; o < lines[0].Length; o += 2)
                                        {
                                            if (lines[0].Substring((int)(o - 15 + Math.Truncate(((double)(lines[0].Length - o - 1) / 2))), 1) == "9")
                                            {
                                                if (int.TryParse(lines[0].Substring(o, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                                    Serial1 += ((char)(n + i)).ToString();
                                            }
                                            else
                                            {
                                                if (int.TryParse(lines[0].Substring(o, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                                    Serial1 += n.ToString();
                                            }
                                            // Compared only after the final pair at 90, when
                                            // Serial1 is complete.
                                            if (o == lines[0].Length - 2 && Serial1 == GetHDid())
                                                bread = -1;
                                        }
                                    }
                                }
                            }
                            else
                                bread = 3;
                        }
                    }
                    else
                        bread = 2;
                }
                else
                    bread = 1;
                return bread;
            }
            catch
            {
                return bread;
            }
        }

        /// <summary>
        /// Runs the same decoding on acwingk.txt, but without a try, so a bad line or a short file
        /// throws to the caller. The list is empty when the file is missing or the date lookup
        /// fails. Otherwise it holds the long date string, then Serial, then Serial1.
        /// </summary>
        public List<string> ReadFile1()
        {
            string fileName = "acwingk.txt";
            int i = 31;
            List<string> lines;
            bool thy = false;
            List<string> checkes = new List<string>();
            DateTime datum = new DateTime();
            string Serial = "";
            string Serial1 = "";
            if (File.Exists(fileName))
            {
                lines = File.ReadLines(fileName).ToList();

                var byteList = new List<byte>();
                foreach (var c in File.ReadLines(fileName))
                {
                    byteList.Add(Convert.ToByte(c, 2));
                }
                string text = Encoding.ASCII.GetString(byteList.ToArray());
                // Unlike ReadFile, there is no empty-text branch here; fewer than 92 characters
                // leave lines empty, and the date lookup is skipped.
                lines = Enumerable.Range(0, text.Length / 92).Select(j => text.Substring(j * 92, 92)).ToList();
                int k;
                int k1;
                int date1;
                int date2;
                int date3;
                int n;
                if (lines.Any() && int.TryParse(lines[1].Substring(14, 2), out k) &&
                    int.TryParse(lines[k - 1].Substring(2, 2), out k1) &&
                    int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out date1) &&
                    int.TryParse(lines[1].Substring(16, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) &&
                    int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out date2) &&
                    int.TryParse(lines[1].Substring(18, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) &&
                    int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out date3))
                {
                    datum = new DateTime(date3 + 2000, date2, date1);
                    // Added before the expiry test, so an expired file still reports its date.
                    checkes.Add(datum.ToLongDateString());
                    if (DateTime.Today <= datum)
                    {
                        for (int j = lines[0].Length - 56; j < lines[0].Length - 24; j += 2)
                        {
                            if (j < lines[0].Length - 40 || j == lines[0].Length - 28)
                            {
                                if (int.TryParse(lines[0].Substring(j, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                    Serial += ((char)(n + i)).ToString();
                            }
                            else
                            {
                                if (int.TryParse(lines[0].Substring(j, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                    Serial += n.ToString();
                            }
                            if (j == lines[0].Length - 26 && Serial == GetProcessorID())
                            {
                                for (int o = lines[0].Length - 16; o < lines[0].Length; o += 2)
                                {
                                    if (lines[0].Substring((int)(o - 15 + Math.Truncate(((double)(lines[0].Length - o - 1) / 2))), 1) == "9")
                                    {
                                        if (int.TryParse(lines[0].Substring(o, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                            Serial1 += ((char)(n + i)).ToString();
                                    }
                                    else
                                    {
                                        if (int.TryParse(lines[0].Substring(o, 2), out k) && int.TryParse(lines[k - 1].Substring(2, 2), out k1) && int.TryParse(lines[k - 1].Substring(k1 - 1, 2), out n))
                                            Serial1 += n.ToString();
                                    }
                                    if (o == lines[0].Length - 2 && Serial1 == GetHDid())
                                        thy = true;
                                }
                            }
                        }
                    }
                    // Serial is empty when the date has passed. Serial1 stays empty unless Serial
                    // matched the processor ID.
                    checkes.Add(Serial);
                    checkes.Add(Serial1);
                }
            }
            return checkes;
        }

        /// <summary>
        /// Reads processorID from every win32_processor instance and keeps the last one read;
        /// returns an empty string when WMI lists none.
        /// </summary>
        private string GetProcessorID()
        {
            string strProcessorID = string.Empty;
            ManagementClass managClass = new ManagementClass("win32_processor");
            ManagementObjectCollection managCollec = managClass.GetInstances();
            foreach (ManagementObject managObj in managCollec)
            {
                strProcessorID = managObj.Properties["processorID"].Value.ToString();
            }
            return strProcessorID;
        }

        /// <summary>
        /// Binds directly to the WMI logical disk whose device ID is "C:", loads it with Get, and
        /// returns its VolumeSerialNumber as text.
        /// </summary>
        private string GetHDid()
        {
            string driveLetter = "C";
            ManagementObject disk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + driveLetter + @":""");
            disk.Get();
            string volumeSerial = disk["VolumeSerialNumber"].ToString();
            return volumeSerial;
        }
    }
}
