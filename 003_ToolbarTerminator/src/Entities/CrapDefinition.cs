/*
 * Describes one kind of unwanted software: its name and description, browser extension ids, and
 * the processes, services, registry keys and values, files, uninstaller names, search providers,
 * DLLs, Run/RunOnce keys and homepage URLs tied to it. DefinitionSource fills these from settings.
 * ToString turns the fields into readable text.
 */
using System.Collections.Generic;

namespace ToolbarTerminator.Entities
{
    public class CrapDefinition
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public List<string> FirefoxPluginId { get; set; }

        public List<string> ChromePluginId { get; set; }

        public List<string> IEPluginId { get; set; }

        public List<string> ProcessesToKill { get; set; }

        public List<string> RegKeyList { get; set; }

        public List<string> RegValueList { get; set; }

        public List<string> FileList { get; set; }

        public List<string> ServicesToKill { get; set; }

        public List<string> RunRunOnceKeys { get; set; }

        public List<string> UninstallerAppName { get; set; }

        public string AppPath { get; set; }

        public List<string> AppPathList { get; set; }

        public List<string> SearchProviderName { get; set; }

        public List<string> DllToUnregister { get; set; }

        /// <summary>
        /// Set to true by CrapSource.InvokeRemoveOnReboot when removing this definition failed and
        /// its items were queued for removal after a Windows restart.
        /// </summary>
        public bool RemovedOnReboot { get; set; }

        public List<string> HomepageUrls { get; set; }

        public CrapDefinition()
        {
            RemovedOnReboot = false;
        }

        /// <summary>
        /// Builds one CRLF-separated line per value, covering only part of the fields. A null list
        /// is skipped and an empty list adds nothing. For example, Name "X" with FileList ["a","b"]
        /// gives "Name: X\r\nFile: a\r\nFile: b".
        /// </summary>
        public override string ToString()
        {
            var resultString = "Name: " + Name;

            if (Description != null) resultString += "\r\nDescription: " + Description;
            if (FirefoxPluginId != null)
                foreach (var firefox in FirefoxPluginId) resultString += "\r\nFirefox Id: " + firefox;
            if (ChromePluginId != null)
                foreach (var chrome in ChromePluginId) resultString += "\r\nChrome Id: " + chrome;
            if (IEPluginId != null)
                foreach (var ie in IEPluginId) resultString += "\r\nIE Id: " + ie;

            if (AppPath != null) resultString += "\r\nApp Path: " + AppPath;

            if (UninstallerAppName != null)
                foreach (var appName in UninstallerAppName) resultString += "\r\nUninstaller Name: " + appName;

            if (FileList != null) foreach (var file in FileList) resultString += "\r\nFile: " + file;
            if (ProcessesToKill != null)
                foreach (var proc in ProcessesToKill) resultString += "\r\nProcess: " + proc;
            if (ServicesToKill != null)
                foreach (var service in ServicesToKill) resultString += "\r\nService: " + service;

            if (RegKeyList != null) foreach (var reg in RegKeyList) resultString += "\r\nRegKey: " + reg;

            return resultString;
        }
    }
}
