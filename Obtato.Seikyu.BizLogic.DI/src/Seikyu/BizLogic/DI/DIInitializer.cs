/*
 * Runs a fixed list of initializers from other assemblies in list order: each entry's assembly is
 * loaded, the named type is created through its parameterless constructor, and its Initialize is
 * called.
 */
using System;
using System.Reflection;
using Obtato.Common.Core;

namespace Obtato.Seikyu.BizLogic.DI
{
    public class DIInitializer : IDIInitializer
    {
        public void Initialize()
        {
            var initializerList = new string[]
            {
                "Obtato.Seikyu.Presentation.FormEdit.UnityInitializer, Obtato.Seikyu.Presentation.FormEdit",
                "Obtato.Seikyu.BizLogic.Data.BizLogicDataDIInitializer, Obtato.Seikyu.BizLogic.Data",
                "Obtato.Seikyu.Converter.UnityInitializer, Obtato.Seikyu.Converter"
            };

            foreach (var item in initializerList)
            {
                // Each entry reads "type, assembly": index 0 is the type name and index 1 the
                // assembly name, so an entry without a comma throws IndexOutOfRangeException.
                var initInfo = item.Split(',');
                var assemblyName = initInfo[1].Trim();
                var typeName = initInfo[0].Trim();
                var initializer = Assembly.Load(assemblyName).GetType(typeName);
                // The as cast gives null for a type that does not implement IDIInitializer, and
                // the next line then throws.
                var instance = Activator.CreateInstance(initializer) as IDIInitializer;
                instance.Initialize();
            }
        }
    }
}
