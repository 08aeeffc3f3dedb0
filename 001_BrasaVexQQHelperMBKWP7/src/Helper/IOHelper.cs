/*
 * Persists a single encrypted card in the application's isolated-storage settings under the key
 * "Card", stored as Base64 text of the card's binary serialization.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using BrasaVex.QQ.Helper.MBK.WP7.Model;

namespace BrasaVex.QQ.Helper.MBK.WP7.Helper
{
    internal static class IOHelper
    {
        static IsolatedStorageSettings Configs = IsolatedStorageSettings.ApplicationSettings;

        internal static void SaveCardToIS(Card card, string password)
        {
            MemoryStream stream = card.ToMemoryStream(password);
            byte[] data = stream.ToArray();
            string base64 = Convert.ToBase64String(data);
            Configs["Card"] = base64;
        }

        /// <summary>
        /// Returns a blank Card when nothing is stored; a wrong password makes the Card constructor
        /// throw instead.
        /// </summary>
        internal static Card LoadCardFromIS(string password)
        {
            if (Configs.Contains("Card"))
            {
                // A non-string entry yields null here, and FromBase64String then throws.
                string base64 = Configs["Card"] as string;
                byte[] data = Convert.FromBase64String(base64);
                Card card = new Card(data, password);
                return card;
            }

            return new Card();
        }

        internal static bool IsSaved
        {
            get
            {
                return Configs.Contains("Card");
            }
        }
    }
}
