/*
 * Runs the data model end to end and prints what it finds. It builds a favorite-fields model and
 * prints each change event that model raises. It then saves the default smart tag menu and
 * template favorites, loads each one back and prints it. Last, it prints every zone of the time
 * zone library. Each load has to come after its save, because a load with nothing saved returns
 * null.
 */
using System;
using System.Collections.Generic;
using Talrotro.Api.FavoriteFieldsProxyService;
using Talrotro.OfficeTools.DataModel;

class Program
{
    static void Main()
    {
        // Favorite fields: a category and its events.
        var model = new FavoriteFieldsModel();
        model.FavoriteFieldsStateChanged += (sender, e) =>
        {
            var args = (FavoriteFieldsModelEventArgs)e;
            // UpdatedFields is checked for null and printed as 0 field(s), so events that carry no
            // field list still print.
            Console.WriteLine("{0} {1}: {2} field(s) changed, persist {3}", args.Action, args.CategoryName,
                args.UpdatedFields == null ? 0 : args.UpdatedFields.Count, args.BASServicePersist);
        };
        model.AddCategory("Pricing", new List<FieldInfo> { new FieldInfo { mnemonic = "LAST_PRICE", description = "Last price" } });
        // The true argument comes back as BASServicePersist in the raised event.
        model.AddField("Pricing", new FieldInfo { mnemonic = "OPEN_PRICE", description = "Open price" }, true);
        // Removing LAST leaves only OPEN, so the next line prints "Pricing holds: OPEN".
        model.RemoveField("Pricing", "LAST_PRICE");
        Console.WriteLine("Pricing holds: " + string.Join(", ", model.GetFieldMnemonics("Pricing")));

        // Smart tag menu: the default menu saved and loaded back.
        SmartTagMenuWebServiceSerializer.SerializedSmartTagMenu(SmartTagMenuSerializer.DefaultMenu);
        // Loads the menu that the line above saved under the SmartTag data id.
        foreach (Menu menu in SmartTagMenuWebServiceSerializer.DeserilializeSmartTagMenu().Menus)
        {
            Console.WriteLine("Smart tag menu {0}: {1} item(s)", menu.Name, menu.Items.Length);
        }

        // Template favorites: the defaults saved and loaded back under a key.
        TemplateFavoritesWebServiceSerializer.SerializedTemplateFavorites("example", TemplateFavoritesSerializer.DefaultMenu);
        // The load uses the same key "example" as the save; a different key would give null and
        // the foreach would throw.
        foreach (T_Folder folder in TemplateFavoritesWebServiceSerializer.DeserilializeTemplateFavorites("example").Folders)
        {
            Console.WriteLine("Template folder {0}: {1} template(s)", folder.Name, folder.Templates.Length);
        }

        // Time zones: each zone of the library.
        foreach (TimeZoneType zone in TimeZoneLibrarySerializer.TimeZoneLibrary.TimeZones)
        {
            // TimeZone's ToString shows the offset and code, for example "(U-05:00) NY".
            Console.WriteLine(new Talrotro.OfficeTools.DataModel.TimeZone(zone));
        }
    }
}
