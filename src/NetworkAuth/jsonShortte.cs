/*
 * Plain data classes with public get and set properties, shaped so Json.NET can match JSON keys to
 * these names by default. jsonAsid and jsonIpv4 carry an expiry as DateTime, and jsonCnt keeps its
 * count as a string.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft;

namespace NetworkAuth
{
    class jsonAsid
    {
        public string id { get; set; }
        public string name { get; set; }
        public string appName { get; set; }
        public string ipv4Adr { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string rex { get; set; }
        public string version { get; set; }
    }

    class jsonCnt
    {
        public string id { get; set; }
        public string name { get; set; }
        public string appName { get; set; }
        public string ipv4Adr { get; set; }
        public string cnt { get; set; }
        public string version { get; set; }
    }

    class jsonIpv4
    {
        public string id { get; set; }
        public string name { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string rex { get; set; }
        public string policy { get; set; }
    }

}
