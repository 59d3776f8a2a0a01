/*
 * Reads provider entries from Settings\DataProviders.xml beside the executing assembly on
 * construction, then serves queries by loading the named provider's assembly, instantiating the
 * first type in it that implements IDataProvider, and turning each row into a new T. Columns map
 * to properties by position through an array from BuildFieldMap. The assembly is loaded on the
 * first GetData call and kept for later calls. GetSerializedData returns the same list as XML
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Updater.Data
{
    public class UpdaterData
    {
        /// <summary>
        /// Set on first use through CheckLoadAssembly; later calls with another provider name reuse
        /// it.
        /// </summary>
        private Assembly assembly;
        private readonly List<ProviderInfo> providerList = new List<ProviderInfo>();
        /// <summary>
        /// Set false after the first row of a query passes the column check, and true again by each
        /// GetData call, so every query is checked once.
        /// </summary>
        private bool firstRun = true;

        public UpdaterData()
        {
            LoadAssemblyConfig();
        }

        /// <summary>
        /// Entry i receives column i of each row; a name T has no public property for leaves null
        /// there, and mapping a row to it then throws.
        /// </summary>
        public PropertyInfo[] BuildFieldMap<T>(params string[] propertyNames)
        {
            PropertyInfo[] fieldInfo = new PropertyInfo[propertyNames.Length];
            int i = 0;

            foreach (string name in propertyNames)
            {
                fieldInfo[i++] = typeof(T).GetProperty(name);
            }

            return fieldInfo;
        }

        /// <summary>
        /// Returns one T per row; throws UpdaterDataException when the loaded assembly has no
        /// IDataProvider type.
        /// </summary>
        public List<T> GetData<T>(ProviderName providerName, string query, PropertyInfo[] fieldMap) where T : new()
        {
            CheckLoadAssembly(providerName);
            firstRun = true;

            Type[] types = this.assembly.GetTypes();

            foreach (var providerType in types)
            {
                if (typeof(IDataProvider).IsAssignableFrom(providerType))
                {
                    IDataProvider provider = Activator.CreateInstance(providerType) as IDataProvider;

                    if (provider != null)
                    {
                        // Null when no settings entry has this name; the provider receives it
                        // unchanged.
                        ProviderInfo providerInfo = GetProvider(providerName);

                        var list = new List<T>();

                        // The callback runs per row; rows reported after provider.GetData returns
                        // miss the returned list.
                        provider.GetData(query, providerInfo, (reader) =>
                        {
                            CheckFieldCount(reader, fieldMap);

                            T newItem = new T();

                            // FieldCount equals fieldMap.Length after the first-row check, e.g.
                            // two for the FirebirdComposerPlayer query.
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                fieldMap[i].SetValue(newItem, reader[i], null);
                            }

                            list.Add(newItem);
                        });

                        return list;
                    }
                }
            }

            throw new UpdaterDataException("Data provider not found");
        }

        /// <summary>
        /// XmlSerializer requires T to be public; writing through a StringWriter declares the
        /// encoding as UTF-16.
        /// </summary>
        public string GetSerializedData<T>(ProviderName providerName, string query, PropertyInfo[] fieldMap) where T : new()
        {
            var list = GetData<T>(providerName, query, fieldMap);

            using (StringWriter writer = new StringWriter())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<T>));

                serializer.Serialize(writer, list);

                return writer.ToString();
            }
        }

        private static string AppPath()
        {
            // Base directory for the settings file and provider assemblies.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        private void CheckFieldCount(DbDataReader reader, PropertyInfo[] fieldMap)
        {
            if (firstRun)
            {
                if (reader.FieldCount != fieldMap.Length)
                {
                    throw new Exception("reader.FieldCount must equal fieldMap.Length");
                }

                firstRun = false;
            }
        }

        private void CheckLoadAssembly(ProviderName providerName)
        {
            if (this.assembly == null)
            {
                LoadAssembly(providerName);
            }
        }

        private string GetAssemblyPath(ProviderName providerName)
        {
            ProviderInfo provider = GetProvider(providerName);
            // An unconfigured provider yields an empty path for Assembly.LoadFile.
            return provider != null ? Path.Combine(AppPath(), provider.Assembly) : string.Empty;
        }

        private ProviderInfo GetProvider(ProviderName providerName)
        {
            foreach (ProviderInfo info in providerList)
            {
                // Case-sensitive match on the enum member's name, e.g. ProviderName.Firebird
                // against Name="Firebird"; the first duplicate wins.
                if (info.Name == providerName.ToString())
                {
                    return info;
                }
            }

            return null;
        }

        private void LoadAssembly(ProviderName providerName)
        {
            string path = GetAssemblyPath(providerName);
            this.assembly = Assembly.LoadFile(path);
        }

        private void LoadAssemblyConfig()
        {
            // Clearing makes a repeat call replace entries instead of appending.
            providerList.Clear();

            string filePath = Path.Combine(AppPath(), @"Settings\DataProviders.xml");
            XElement xml = XElement.Load(filePath);

            // Matches Provider elements at any depth; those lacking Name, Assembly or DataPath are
            // skipped.
            foreach (var provider in xml.Descendants("Provider"))
            {
                if (provider.HasAttributes)
                {
                    var name = provider.Attribute("Name");
                    var assembly = provider.Attribute("Assembly");
                    var dataPath = provider.Attribute("DataPath");

                    if (name != null && assembly != null && dataPath != null)
                    {
                        providerList.Add(new ProviderInfo(name.Value, assembly.Value, dataPath.Value));
                    }
                }
            }
        }
    }
}
