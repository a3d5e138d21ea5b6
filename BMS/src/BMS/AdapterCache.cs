/*
 * Keeps a set of adapters reachable both by host name, through a dictionary, and by position,
 * through a list that mirrors the dictionary's values. The filling constructor merges USB adapters
 * and then network adapters, so a network entry replaces a USB entry with the same host name. It
 * then sorts the list with AdapterInfo.CompareTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BMS
{
	public class AdapterCache
    {
        Dictionary<string, AdapterInfo> acDic;
        List<AdapterInfo> acList;

        /// <summary>
        /// Later entries overwrite earlier ones with the same hostName. The list is left untouched
        /// here, so callers rebuild it from the dictionary afterwards.
        /// </summary>
        void Add(AdapterInfo[] adapters)
        {
            foreach (AdapterInfo ai in adapters)
            {
                acDic[ai.hostName] = ai;
            }
        }

        public AdapterCache(int defsize)
        {
            acDic = new Dictionary<string, AdapterInfo>(defsize);
            acList = new List<AdapterInfo>(defsize);
        }

        public AdapterCache(int defsize, AdapterInfo[] usb_ai, AdapterInfo[] net_ai)
        {
            acDic = new Dictionary<string, AdapterInfo>(defsize);
            acList = new List<AdapterInfo>(defsize);
            Add(usb_ai);
            Add(net_ai);
            acList = acDic.Values.ToList();
            acList.Sort();
        }

        public void Clear()
        {
            acList.Clear();
            acDic.Clear();
        }

        /// <summary>
        /// Returns null for an unknown host. The setter replaces only existing entries and ignores
        /// unknown names. It rebuilds the list from the dictionary, which drops the earlier sort
        /// order until Sort is called again.
        /// </summary>
        public AdapterInfo this[string hostName]
        {
            get
            {
                if (acDic.ContainsKey(hostName))
                {
                    return acDic[hostName];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (!acDic.ContainsKey(hostName))
                {
                    return;
                }
                else
                {
                    acDic[hostName] = value;
                    acList = acDic.Values.ToList();
                }
            }
        }

        public void Sort()
        {
            if (acList.Count > 1)
            {
                acList.Sort();
            }
        }

        public int Count
        {
            get
            {
                return acList.Count;
            }
        }

        /// <summary>
        /// Indices at or past Count return null instead of throwing.
        /// </summary>
        public AdapterInfo this[int i]
        {
            get
            {
                if (acList.Count > i)
                {
                    return acList[i];
                }
                else
                {
                    return null;
                }
            }
        }
    }

}
