/*
 * Keeps a case-insensitive map from trimmed login names to employee ids, parsed from a
 * "name;id||name;id" string by the constructor. Callers look ids up with GetEmployeeIDByLoginName.
 * RecoveryClientPairHolder turns the map into JavaScript that fills a client-side PairHolder
 * object, JavaScript-encoding each key and value. RaiseClientMessage formats a localized message
 * for the same page.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

using Zallaro.Flower.Common;
using Zallaro.Flower.Common.Language;

namespace Zallaro.Flower.Facade
{
    public class PairHolderFacade
    {
        private const string CLINET_PAIR_HOLDER_VARIABLE = "iPairHolder";
        private const string CLINET_PAIR_HOLDER_CLASS = "PairHolder";
        /// <summary>
        /// The true argument makes keys case-insensitive, so "Amy" and "AMY" are one entry. Values
        /// keep the id text exactly as parsed, untrimmed.
        /// </summary>
        private HybridDictionary m_container;

        public PairHolderFacade()
        {
            m_container = new HybridDictionary(true);
        }

        public PairHolderFacade(string pairsList)
        {
            m_container = new HybridDictionary(true);
            initializeContainer(pairsList);
        }

        /// <summary>
        /// The message is JavaScript-string encoded so it can sit inside a double-quoted script
        /// string.
        /// </summary>
        public string RaiseClientMessage(string loginName, string regionCode, LoginNameStatus loginNameStatus)
        {
            // Original status picks one resource entry and any other status picks a different one;
            // the login name fills {0} in either.
            if (loginNameStatus == LoginNameStatus.Original)
			{
				return HttpUtility.JavaScriptStringEncode(string.Format(CommonResource.GetValue(regionCode, 10000), loginName));
			}
			else
			{
                return HttpUtility.JavaScriptStringEncode(string.Format(CommonResource.GetValue(regionCode, 2278), loginName));
			}
        }

        /// <summary>
        /// Returns an empty string when there are no pairs. The variable is declared only if
        /// undefined, so running the script twice adds to the existing object. For example, the
        /// pair a→1 emits iPairHolder.add("a", "1");.
        /// </summary>
        public string RecoveryClientPairHolder()
        {
            if (m_container.Count > 0)
            {
                StringBuilder strBld = new StringBuilder();
                string initializeStr = "if(typeof(" +
                CLINET_PAIR_HOLDER_VARIABLE +
                ") == \"undefined\") \n" +
                "var " + CLINET_PAIR_HOLDER_VARIABLE +
                " = new PairHolder();\n";

                strBld.Append(initializeStr);
                foreach (System.Collections.DictionaryEntry entry in m_container)
                {
                    strBld.AppendFormat("{0}.add(\"{1}\", \"{2}\");", CLINET_PAIR_HOLDER_VARIABLE, HttpUtility.JavaScriptStringEncode(entry.Key.ToString()), HttpUtility.JavaScriptStringEncode(Convert.ToString(entry.Value)));
                }
                return strBld.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// Same script under a caller-chosen variable name, and an empty name falls back to the
        /// default. The name must not be null, since Length is read before any check.
        /// </summary>
        public string RecoveryClientPairHolder(string pairHolderVariableName)
        {
            if (m_container.Count > 0)
            {
                if (pairHolderVariableName.Length == 0)
                {
                    pairHolderVariableName = CLINET_PAIR_HOLDER_VARIABLE;
                }
                StringBuilder strBld = new StringBuilder();
                string initializeStr = "if(typeof(" +
                pairHolderVariableName +
                ") == \"undefined\") \n" +
                "var " + pairHolderVariableName +
                " = new PairHolder();\n";

                strBld.Append(initializeStr);
                foreach (System.Collections.DictionaryEntry entry in m_container)
                {
                    strBld.AppendFormat("{0}.add(\"{1}\", \"{2}\");", pairHolderVariableName, HttpUtility.JavaScriptStringEncode(entry.Key.ToString()), HttpUtility.JavaScriptStringEncode(Convert.ToString(entry.Value)));
                }
                return strBld.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Null or empty input returns null, as does an unknown name. The input is trimmed to match
        /// how keys were stored, and the stored id is trimmed on the way out.
        /// </summary>
        public string GetEmployeeIDByLoginName(string loginName)
        {
            if (loginName == null || loginName.Length == 0)
            {
                return null;
            }
            loginName = loginName.Trim();
            if (m_container.Contains(loginName))
            {
                return m_container[loginName].ToString().Trim();
            }
            return null;
        }

        public void Clear()
        {
            m_container.Clear();
        }

        private void initializeContainer(string pairsList)
        {
            if (pairsList == null || pairsList.Length == 0) return;
            // Pairs are split on "||", and each must split on ';' into exactly two parts. For
            // example, "a;1||b;2;3" keeps a→"1" and drops b.
            string[] pairs = Regex.Split(pairsList, @"\|\|");
            foreach (string pair in pairs)
            {
                if (pair.Length == 0) continue;
                string[] loginNameAndEmpID = pair.Split(';');
                // The duplicate check and the key both use the trimmed name, so " x" after "x" is
                // skipped.
                if (loginNameAndEmpID.Length == 2 && !m_container.Contains(loginNameAndEmpID[0].Trim()))
                {
                    m_container.Add(loginNameAndEmpID[0].Trim(), loginNameAndEmpID[1]);
                }
            }
        }
    }
}
