/*
 * Builds and refreshes a tree of EWS server folders and read-only points from OpenWeather query
 * results: current conditions for one location, plus 5-day and 16-day forecasts. The Create
 * methods add container items and value items whose alternate ids are built from the parent
 * folder's alternate id, and write the first values. The Update methods rebuild those same ids as
 * strings, find the items with FirstOrDefault and overwrite their values. The forecast methods add
 * one parent folder, then one child folder per forecast entry, and fill each child through the
 * matching Create…Points or Update…Points method. Creation must come before updating, with the
 * same folder and units, because updates find points only by exact id.
 */
using System;
using System.Data.SqlTypes;
using System.Linq;
using Mongoose.Ews.Server.Data;
using Ews.Common;
using static BRARETIA.OpenWeatherConnector.WeatherProcessor;
using OpenWeatherAPI;

namespace BRARETIA.OpenWeatherConnector
{
    /// <summary>
    /// Static helpers with no state of their own. All data they touch lives in the
    /// EwsServerDataAdapter passed in. The alternate-id strings each Create method builds are the
    /// only link to the Update method that later looks them up.
    /// </summary>
    public class HelperMethods
    {
        /// <summary>
        /// Adds one folder under bfolder for the city, with fifteen points when units is Celcius,
        /// Farenheight or Kelvin, and twelve otherwise. It fills whichever points the query
        /// supplied. bfolder is the parent here, but UpdateLocation must later be given the new
        /// folder, not this parent.
        /// </summary>
        public static void CreateLocation(EwsServerDataAdapter adapter, EwsContainerItem bfolder, CurrentQuery weather, string city, TpUnits units)
        {
            //adds a new folder for a new location that I add. Gives alt ids based on location.
            string alternateId;
            // The folder's alternate id is the parent id joined to the city name by "/", and the
            // city name is also used as the display name and description.
            alternateId = bfolder.AlternateId + "/" + city;
            // For example, bfolder "Weather" and city "Paris" give the folder "Weather/Paris", and
            // every point below is "Weather/Paris/<name>", such as "Weather/Paris/longitude". The
            // returned folder's AlternateId is what the later point ids are built from.
            var folder = adapter.AddContainerItem(alternateId, city, city, EwsContainerTypeEnum.Normal, bfolder);

            //Longitude
            var longitude = adapter.AddValueItem(folder.AlternateId + "/longitude", "Longitude", "longitude", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            // Coordinates go into String points, so they are stored as ToString text. When Coord
            // is null, both points are still created but no value is written to them.
            if (weather.Coord != null) { adapter.ModifyValueItemValue(longitude, weather.Coord.Longitude.ToString()); }
            //Latitude
            var latitude = adapter.AddValueItem(folder.AlternateId + "/latitude", "Latitude", "latitude", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            if (weather.Coord != null) { adapter.ModifyValueItemValue(latitude, weather.Coord.Latitude.ToString()); }
            // The branch chosen here decides both which temperature properties are read and the
            // unit label ("°C", "°F" or "K") stored on the points. The label is set only at
            // creation, so later updates must pass the same units. If units matches none of the
            // three branches, no temperature points are created.
            if (units == TpUnits.Celcius)
            {
                //celcius
                //Temperature
                var temperatureC = adapter.AddValueItem(folder.AlternateId + "/temperature", "Temperature", "temperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var minTemperatureC = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var maxTemperatureC = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                // Each temperature write needs both Main and Temperature to be non-null. Otherwise
                // all three points exist but get no value. The order of the three writes has no
                // effect, since each touches a different point.
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperatureC, weather.Main.Temperature.CelsiusMaximum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperatureC, weather.Main.Temperature.CelsiusCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperatureC, weather.Main.Temperature.CelsiusMinimum); }
            }
            else if (units == TpUnits.Farenheight)
            {
                //Temperature
                var temperatureF = adapter.AddValueItem(folder.AlternateId + "/temperature", "Temperature", "temperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var minTemperatureF = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var maxTemperatureF = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperatureF, weather.Main.Temperature.FahrenheitMaximum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperatureF, weather.Main.Temperature.FahrenheitCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperatureF, weather.Main.Temperature.FahrenheitMinimum); }
            }
            else if (units == TpUnits.Kelvin)
            {
                //Temperature
                var temperatureK = adapter.AddValueItem(folder.AlternateId + "/temperature", "Temperature", "temperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var minTemperatureK = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var maxTemperatureK = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperatureK, weather.Main.Temperature.KelvinMaximum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperatureK, weather.Main.Temperature.KelvinCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperatureK, weather.Main.Temperature.KelvinMinimum); }
            }

            //Humidity
            var humidity = adapter.AddValueItem(folder.AlternateId + "/humidity", "Humidity", "humidity", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "%", folder);
            // Humidity and pressure need only Main, not Main.Temperature, so they can be filled
            // even when the temperature block is missing. The property name Humdity is used as the
            // query type spells it.
            if (weather.Main != null) { adapter.ModifyValueItemValue(humidity, weather.Main.Humdity); }
            //pressure
            var pressure = adapter.AddValueItem(folder.AlternateId + "/pressure", "pressure", "pressure hpa", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            // The pressure point has an empty unit label. Its description text "pressure hpa" is
            // the only place the unit is named.
            if (weather.Main != null) { adapter.ModifyValueItemValue(pressure, weather.Main.Pressure); }
            //windspeed
            var windspeed = adapter.AddValueItem(folder.AlternateId + "/windSpeed", "WindSpeed", "windSpeed meters per second", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "m/s", folder);
            // Wind speed comes straight from SpeedMetersPerSecond, whatever temperature units were
            // chosen, so the "m/s" label holds in all three branches.
            if (weather.Wind != null) { adapter.ModifyValueItemValue(windspeed, weather.Wind.SpeedMetersPerSecond); }
            //sunrise Its in UTC so make sure the system you plug this into has the time zone data right down to the second
            var sunUp = adapter.AddValueItem(folder.AlternateId + "/sunUp", "SunUp", "sunUp", EwsValueTypeEnum.Date, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            // weather.Sys must be non-null here. Unlike the fields above, Sys is read without a
            // guard. The value is converted with ToUniversalTime before being written into a Date
            // point.
            adapter.ModifyValueItemValue(sunUp, weather.Sys.Sunrise.ToUniversalTime());
            //sunset
            var sunDown = adapter.AddValueItem(folder.AlternateId + "/sunDown", "SunDown", "sunDown", EwsValueTypeEnum.Date, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            // Same precondition as sunrise: Sys is read directly, and the sunset time is converted
            // with ToUniversalTime before storage.
            adapter.ModifyValueItemValue(sunDown, weather.Sys.Sunset.ToUniversalTime());
            //visibility
            var visibility = adapter.AddValueItem(folder.AlternateId + "/visibility", "Visibility", "visibility", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "m", folder);
            // Visibility is compared to null directly, so it is a nullable value. When it is
            // absent, the point is created but left unwritten.
            if (weather.Visibility != null) { adapter.ModifyValueItemValue(visibility, weather.Visibility); }


            //cloud cover
            var clouds = adapter.AddValueItem(folder.AlternateId + "/cloudCover", "CloudCover", "cloudCover", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "%", folder);
            // Cloud cover is taken from Clouds.All and labelled "%". It is written only when
            // Clouds is present.
            if (weather.Clouds != null) { adapter.ModifyValueItemValue(clouds, weather.Clouds.All); }

            // Wind direction is stored as text. Wind's own directionEnumToString turns the
            // Direction value into the string written here, so the point is of type String rather
            // than Double.
            var direction = adapter.AddValueItem(folder.AlternateId + "/windDirection", "WindDirection", "windDirection", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            if (weather.Wind != null) { adapter.ModifyValueItemValue(direction, weather.Wind.directionEnumToString(weather.Wind.Direction)); }
        }
        /// <summary>
        /// Refreshes the points CreateLocation made. Here bfolder must be the location folder
        /// itself, e.g. "Weather/Paris", because each lookup is bfolder.AlternateId plus
        /// "/longitude", "/temperature" and so on. No folders or points are added, and the same
        /// null guards as in creation decide which values are rewritten.
        /// </summary>
        public static void UpdateLocation(EwsServerDataAdapter adapter, EwsContainerItem bfolder, CurrentQuery weather, string city, TpUnits units)
        {

            //long
            EwsValueItem longitude = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/longitude");
            // FirstOrDefault scans adapter.ValueItems for an exact, case-sensitive match of the
            // rebuilt id and yields null when none exists. Each id string must stay identical to
            // the one used in CreateLocation.
            if (weather.Coord != null) { adapter.ModifyValueItemValue(longitude, weather.Coord.Longitude.ToString()); }
            //lat
            EwsValueItem latitude = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/latitude");
            if (weather.Coord != null) { adapter.ModifyValueItemValue(latitude, weather.Coord.Latitude.ToString()); }
            //2 Temperature
            EwsValueItem temperature = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/temperature");
            // All three temperature points are found before the unit branch. The branch only picks
            // which set of properties is written, so units must match the value used at creation,
            // or the stored labels will disagree with the numbers.
            EwsValueItem minTemperature = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/minTemperature");
            EwsValueItem maxTemperature = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/maxTemperature");
            // Celsius branch. The three writes need both Main and Main.Temperature; otherwise the
            // points keep their previous values.
            if (units == TpUnits.Celcius)
            {
                //celcius
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.CelsiusCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.CelsiusMinimum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.CelsiusMaximum); }
            }
            else if (units == TpUnits.Farenheight)
            {
                // Fahrenheit values are written into the same three points. The unit label stays
                // whatever was set at creation.
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.FahrenheitCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.FahrenheitMinimum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.FahrenheitMaximum); }
            }
            else if (units == TpUnits.Kelvin)
            {
                // kelvin
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.KelvinCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.KelvinMinimum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.KelvinMaximum); }
            }
            //3 humidity
            EwsValueItem humidity = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/humidity");
            // Humidity and pressure updates depend only on Main being present, as at creation.
            if (weather.Main != null) { adapter.ModifyValueItemValue(humidity, weather.Main.Humdity); }
            //4 pressure
            EwsValueItem pressure = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/pressure");
            if (weather.Main != null) { adapter.ModifyValueItemValue(pressure, weather.Main.Pressure); }
            //5 windspeed
            EwsValueItem windspeed = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/windSpeed");
            // Wind speed is rewritten only when Wind is present. The direction point further down
            // follows the same condition.
            if (weather.Wind != null) { adapter.ModifyValueItemValue(windspeed, weather.Wind.SpeedMetersPerSecond); }
            //sunup
            EwsValueItem sunUp = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/sunUp");
            // As in CreateLocation, Sys must be non-null. Sunrise and sunset are always rewritten,
            // converted with ToUniversalTime.
            adapter.ModifyValueItemValue(sunUp, weather.Sys.Sunrise.ToUniversalTime());
            //sundown
            EwsValueItem sunDown = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/sunDown");
            adapter.ModifyValueItemValue(sunDown, weather.Sys.Sunset.ToUniversalTime());
            //visibility
            EwsValueItem visibility = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/visibility");
            // Visibility and cloud cover keep their last stored values when the new query lacks
            // them, because the write is skipped rather than cleared.
            if (weather.Visibility != null) { adapter.ModifyValueItemValue(visibility, weather.Visibility); }
            //clouds
            EwsValueItem cloudCover = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/cloudCover");
            if (weather.Clouds != null) { adapter.ModifyValueItemValue(cloudCover, weather.Clouds.All); }

            EwsValueItem direction = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/windDirection");
            // Direction text is produced by directionEnumToString from the new Direction value,
            // the same way as at creation.
            if (weather.Wind != null) { adapter.ModifyValueItemValue(direction, weather.Wind.directionEnumToString(weather.Wind.Direction)); }
        }
        /// <summary>
        /// Adds a forecast folder under bfolder named after the city, then one child folder per
        /// entry in forecast.Main, each filled by Create5DayPoints. Entries are numbered by
        /// position, not by any time field in the entry.
        /// </summary>
        public static void Create5Day(EwsServerDataAdapter adapter, EwsContainerItem bfolder, FiveDayQuery forecast, string city, TpUnits units)
        {
            //creates a folder that holds the points
            //create the parent folder
            var folder = adapter.AddContainerItem(bfolder.AlternateId + "/" + city + " 5 Day Forecast", city + " 5 Day Forecast", city + " 5 Day Forecast", EwsContainerTypeEnum.Normal, bfolder);
            // Slot numbers start at 3 and grow by 3 per entry, so the first entry is "+3:00", the
            // second "+6:00" and the third "+9:00". This numbering must match the loop in
            // Update5Day exactly.
            int intSlot = 3;
            //create the child folders
            foreach (Main5Day weather in forecast.Main)
            {
                //add the actual folder that holds the points for the day.
                EwsContainerItem cfolder = adapter.AddContainerItem(folder.AlternateId + "+" + intSlot + ":00", "Forcast +" + intSlot + ":00", "Forcast +" + intSlot + ":00", EwsContainerTypeEnum.Normal, folder);
                // The child id joins the forecast folder's id to the slot with "+" and no "/". For
                // example "Weather/Paris 5 Day Forecast" becomes "Weather/Paris 5 Day
                // Forecast+3:00", and its points are "Weather/Paris 5 Day
                // Forecast+3:00/temperature" and so on.
                Create5DayPoints(adapter, cfolder, weather, city, units);
                // The counter advances once per entry, so an entry's slot depends only on its
                // position in forecast.Main.
                intSlot += 3;
            }
        }
        /// <summary>
        /// Rewrites the slot folders made by Create5Day. Unlike Create5Day, bfolder here must be
        /// the forecast folder itself (the one ending in " 5 Day Forecast"), since child ids are
        /// built directly from it.
        /// </summary>
        public static void Update5Day(EwsServerDataAdapter adapter, EwsContainerItem bfolder, FiveDayQuery forecast, string city, TpUnits units)
        {
            // Starts at 3 and steps by 3 to rebuild the same slot ids Create5Day produced, entry
            // by entry.
            int intSlot = 3;
            EwsContainerItem cfolder;
            foreach (Main5Day weather in forecast.Main)
            {
                // Searches ContainerItems for the exact slot id and yields null if that slot was
                // never created, for example when the new forecast has more entries than the first
                // one.
                cfolder = adapter.ContainerItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "+" + intSlot + ":00");
                // A missing slot folder is skipped. Other entries still update.
                if (cfolder != null) { Update5DayPoints(adapter, cfolder, weather, city, units); }
                // The counter still advances after a skipped slot, so later entries stay matched
                // to their own position-based folders.
                intSlot += 3;
            }

        }
        /// <summary>
        /// Same layout as Create5Day, but the child folders count days: one per entry in
        /// forecast.Main, filled by Create16DayPoints.
        /// </summary>
        public static void Create16Day(EwsServerDataAdapter adapter, EwsContainerItem bfolder, SixteenDayQuery forecast, string city, TpUnits units)
        {
            //creates a folder that holds the points
            //create the parent folder
            var folder = adapter.AddContainerItem(bfolder.AlternateId + "/" + city + " 16 Day Forecast", city + " 16 Day Forecast", city + " 16 Day Forecast", EwsContainerTypeEnum.Normal, bfolder);
            // Day slots start at 1 and grow by 1, so entries map to "+1 day", "+2 day" and so on.
            // Update16Day must keep the same start and step.
            int intSlot = 1;
            //create the child folders
            foreach (Main16Day weather in forecast.Main)
            {
                //add the actual folder that holds the points for the day.
                EwsContainerItem cfolder = adapter.AddContainerItem(folder.AlternateId + "+" + intSlot + " day", "Forcast +" + intSlot + " day", "Forcast +" + intSlot + " day", EwsContainerTypeEnum.Normal, folder);
                // For example, the forecast folder "Weather/Paris 16 Day Forecast" gets the child
                // "Weather/Paris 16 Day Forecast+1 day". Its points hang below it with "/" ids
                // such as ".../humidity".
                Create16DayPoints(adapter, cfolder, weather, city, units);
                // One step per entry, so the nth entry (counting from 1) always maps to "+n day".
                intSlot++;
            }
        }
        /// <summary>
        /// Rewrites the day folders made by Create16Day. bfolder must be the " 16 Day Forecast"
        /// folder itself, not its parent.
        /// </summary>
        public static void Update16Day(EwsServerDataAdapter adapter, EwsContainerItem bfolder, SixteenDayQuery forecast, string city, TpUnits units)
        {
            // Rebuilds the "+n day" ids from 1 upward, in the same order Create16Day used.
            int intSlot = 1;
            EwsContainerItem cfolder;
            foreach (Main16Day weather in forecast.Main)
            {
                // A null result means no folder exists for that day number. It happens when the
                // forecast now has more entries than at creation.
                cfolder = adapter.ContainerItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "+" + intSlot + " day");
                // Missing day folders are skipped rather than created, so new days appear only
                // after the tree is built again.
                if (cfolder != null) { Update16DayPoints(adapter, cfolder, weather, city, units); }
                // Advancing on every entry, including skipped ones, keeps each entry aligned with
                // its own day number.
                intSlot++;
            }

        }
        /// <summary>
        /// Rewrites the ten points Create16DayPoints made in one day folder, which is passed as
        /// folder. The id strings below must match that method character for character.
        /// </summary>
        public static void Update16DayPoints(EwsServerDataAdapter adapter, EwsContainerItem folder, Main16Day weather, string city, TpUnits units)
        {
            // The mixed casing is part of the ids: "daytemperature" and "evetemperature" use a
            // lower-case t, while "mornTemperature" and "nightTemperature" use an upper-case T.
            // Matching is an exact string comparison, so changing either side breaks the link.
            EwsValueItem daytemp = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/daytemperature");
            EwsValueItem mintemp = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/minTemperature");
            EwsValueItem maxtemp = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/maxTemperature");
            EwsValueItem evetemp = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/evetemperature");
            EwsValueItem morntemp = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/mornTemperature");
            EwsValueItem nighttemp = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/nightTemperature");

            // Chooses which of the six day-part values to write. The unit labels were fixed at
            // creation, so units must be the same as when the folder was built.
            if (units == TpUnits.Celcius)
            {
                // All six temperature writes depend on Temperature alone. The 16-day entry has no
                // Main level in between, unlike the 5-day and current queries.
                if (weather.Temperature != null)
                {
                    adapter.ModifyValueItemValue(daytemp, weather.Temperature.CelsiusDay);
                    adapter.ModifyValueItemValue(mintemp, weather.Temperature.CelsiusMin);
                    adapter.ModifyValueItemValue(maxtemp, weather.Temperature.CelsiusMax);
                    adapter.ModifyValueItemValue(evetemp, weather.Temperature.CelsiusEve);
                    adapter.ModifyValueItemValue(morntemp, weather.Temperature.CelsiusMorning);
                    adapter.ModifyValueItemValue(nighttemp, weather.Temperature.CelsiusNight);
                }
            }
            else if (units == TpUnits.Farenheight)
            {
                // Fahrenheit set, written to the same six points as in the other branches.
                if (weather.Temperature != null)
                {
                    adapter.ModifyValueItemValue(daytemp, weather.Temperature.FahrenheitDay);
                    adapter.ModifyValueItemValue(mintemp, weather.Temperature.FahrenheitMin);
                    adapter.ModifyValueItemValue(maxtemp, weather.Temperature.FahrenheitMax);
                    adapter.ModifyValueItemValue(evetemp, weather.Temperature.FahrenheitEve);
                    adapter.ModifyValueItemValue(morntemp, weather.Temperature.FahrenheitMorning);
                    adapter.ModifyValueItemValue(nighttemp, weather.Temperature.FahrenheitNight);
                }
            }
            else if (units == TpUnits.Kelvin)
            {
                // Kelvin set. If units is outside the three cases, none of the six points are
                // rewritten.
                if (weather.Temperature != null)
                {
                    adapter.ModifyValueItemValue(daytemp, weather.Temperature.KelvinDay);
                    adapter.ModifyValueItemValue(mintemp, weather.Temperature.KelvinMin);
                    adapter.ModifyValueItemValue(maxtemp, weather.Temperature.KelvinMax);
                    adapter.ModifyValueItemValue(evetemp, weather.Temperature.KelvinEve);
                    adapter.ModifyValueItemValue(morntemp, weather.Temperature.KelvinMorning);
                    adapter.ModifyValueItemValue(nighttemp, weather.Temperature.KelvinNight);
                }
            }

            EwsValueItem humidity = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/humidity");
            // Humidity, pressure, wind speed and clouds are read directly from the entry, with no
            // guard, and are rewritten on every update.
            adapter.ModifyValueItemValue(humidity, weather.Humidity);
            EwsValueItem pressure = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/pressure");
            adapter.ModifyValueItemValue(pressure, weather.Pressure);
            EwsValueItem windspeed = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/windSpeed");
            // Wind speed here is the entry's own WindSpeed value, not a nested Wind object as in
            // the 5-day and current data.
            adapter.ModifyValueItemValue(windspeed, weather.WindSpeed);
            EwsValueItem cloudcover = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/cloudCover");
            // Clouds is written as a single value here, unlike the other queries, which read
            // Clouds.All.
            adapter.ModifyValueItemValue(cloudcover, weather.Clouds);
            EwsValueItem description = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/description");
            // Description and outlook both come from the first element of Weathers. A non-null but
            // empty Weathers would make First throw InvalidOperationException.
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(description, weather.Weathers.First().Description); }
            EwsValueItem outlook = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == folder.AlternateId + "/outlook");
            // Outlook takes Main from the same first Weathers element that supplied the
            // description.
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(outlook, weather.Weathers.First().Main); }

        }
        /// <summary>
        /// Adds the points for one day folder: six day-part temperatures (when units is one of the
        /// three known values), then humidity, pressure, wind speed, cloud cover, description and
        /// outlook. Update16DayPoints finds them by these exact ids.
        /// </summary>
        public static void Create16DayPoints(EwsServerDataAdapter adapter, EwsContainerItem folder, Main16Day weather, string city, TpUnits units)
        {
            //create our points

            if (units == TpUnits.Celcius)
            {
                // Each branch creates the same six ids and differs only in the unit label and in
                // which Temperature properties it reads. These ids, including the mixed t/T
                // casing, are the contract with Update16DayPoints.
                var daytemp = adapter.AddValueItem(folder.AlternateId + "/daytemperature", "DayTemperature", "Daytemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var mintemp = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var maxtemp = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var evetemp = adapter.AddValueItem(folder.AlternateId + "/evetemperature", "EveningTemperature", "EveningTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var morntemp = adapter.AddValueItem(folder.AlternateId + "/mornTemperature", "MorningTemperature", "MorningTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var nighttemp = adapter.AddValueItem(folder.AlternateId + "/nightTemperature", "NightTemperature", "NightTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                // When Temperature is null, the six points still exist but hold no value until an
                // update supplies one.
                if (weather.Temperature != null)
                {
                    adapter.ModifyValueItemValue(daytemp, weather.Temperature.CelsiusDay);
                    adapter.ModifyValueItemValue(mintemp, weather.Temperature.CelsiusMin);
                    adapter.ModifyValueItemValue(maxtemp, weather.Temperature.CelsiusMax);
                    adapter.ModifyValueItemValue(evetemp, weather.Temperature.CelsiusEve);
                    adapter.ModifyValueItemValue(morntemp, weather.Temperature.CelsiusMorning);
                    adapter.ModifyValueItemValue(nighttemp, weather.Temperature.CelsiusNight);
                }
            }
            else if (units == TpUnits.Farenheight)
            {
                // Fahrenheit branch: same ids, labelled "°F".
                var daytemp = adapter.AddValueItem(folder.AlternateId + "/daytemperature", "DayTemperature", "Daytemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var mintemp = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var maxtemp = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var evetemp = adapter.AddValueItem(folder.AlternateId + "/evetemperature", "EveningTemperature", "EveningTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var morntemp = adapter.AddValueItem(folder.AlternateId + "/mornTemperature", "MorningTemperature", "MorningTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var nighttemp = adapter.AddValueItem(folder.AlternateId + "/nightTemperature", "NightTemperature", "NightTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                if (weather.Temperature != null)
                {
                    adapter.ModifyValueItemValue(daytemp, weather.Temperature.FahrenheitDay);
                    adapter.ModifyValueItemValue(mintemp, weather.Temperature.FahrenheitMin);
                    adapter.ModifyValueItemValue(maxtemp, weather.Temperature.FahrenheitMax);
                    adapter.ModifyValueItemValue(evetemp, weather.Temperature.FahrenheitEve);
                    adapter.ModifyValueItemValue(morntemp, weather.Temperature.FahrenheitMorning);
                    adapter.ModifyValueItemValue(nighttemp, weather.Temperature.FahrenheitNight);
                }
            }
            else if (units == TpUnits.Kelvin)
            {
                // Kelvin branch: same ids, labelled "K".
                var daytemp = adapter.AddValueItem(folder.AlternateId + "/daytemperature", "DayTemperature", "Daytemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var mintemp = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var maxtemp = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var evetemp = adapter.AddValueItem(folder.AlternateId + "/evetemperature", "EveningTemperature", "EveningTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var morntemp = adapter.AddValueItem(folder.AlternateId + "/mornTemperature", "MorningTemperature", "MorningTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var nighttemp = adapter.AddValueItem(folder.AlternateId + "/nightTemperature", "NightTemperature", "NightTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                if (weather.Temperature != null)
                {
                    adapter.ModifyValueItemValue(daytemp, weather.Temperature.KelvinDay);
                    adapter.ModifyValueItemValue(mintemp, weather.Temperature.KelvinMin);
                    adapter.ModifyValueItemValue(maxtemp, weather.Temperature.KelvinMax);
                    adapter.ModifyValueItemValue(evetemp, weather.Temperature.KelvinEve);
                    adapter.ModifyValueItemValue(morntemp, weather.Temperature.KelvinMorning);
                    adapter.ModifyValueItemValue(nighttemp, weather.Temperature.KelvinNight);
                }
            }

            // The remaining points do not depend on units. They are always created and always
            // written from the entry's own fields.
            var humidity = adapter.AddValueItem(folder.AlternateId + "/humidity", "Humidity", "humidity", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "%", folder);
            adapter.ModifyValueItemValue(humidity, weather.Humidity);
            // Pressure again has an empty unit label, with the unit named only in the description
            // text.
            var pressure = adapter.AddValueItem(folder.AlternateId + "/pressure", "pressure", "pressure hpa", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            adapter.ModifyValueItemValue(pressure, weather.Pressure);
            var windspeed = adapter.AddValueItem(folder.AlternateId + "/windSpeed", "WindSpeed", "windSpeed meters per second", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "m/s", folder);
            adapter.ModifyValueItemValue(windspeed, weather.WindSpeed);
            var cloudcover = adapter.AddValueItem(folder.AlternateId + "/cloudCover", "CloudCover", "cloudCover", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "%", folder);
            adapter.ModifyValueItemValue(cloudcover, weather.Clouds);
            // Description and outlook are String points, filled from the first element of Weathers
            // when that list is present.
            var description = adapter.AddValueItem(folder.AlternateId + "/description", "description", "description", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(description, weather.Weathers.First().Description); }
            var outlook = adapter.AddValueItem(folder.AlternateId + "/outlook", "Outlook", "outlook", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(outlook, weather.Weathers.First().Main); }
        }
        /// <summary>
        /// Rewrites the points Create5DayPoints made in one slot folder, which is passed as
        /// bfolder. It covers the same set, with no coordinates, sun times or visibility, because
        /// those points do not exist in forecast slots.
        /// </summary>
        public static void Update5DayPoints(EwsServerDataAdapter adapter, EwsContainerItem bfolder, Main5Day weather, string city, TpUnits units)
        {
            // The three temperature points are looked up by the same suffixes used for current
            // conditions, within this slot's folder.
            EwsValueItem temperature = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/temperature");
            EwsValueItem minTemperature = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/minTemperature");
            EwsValueItem maxTemperature = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/maxTemperature");

            // The units branch only picks which properties are written. It must match the units
            // used when the slot was created, so the stored labels stay correct.
            if (units == TpUnits.Celcius)
            {
                //Celcius
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.CelsiusCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.CelsiusMinimum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.CelsiusMaximum); }
            }
            else if (units == TpUnits.Farenheight)
            {
                // Fahrenheit values go into the same three points.
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.FahrenheitCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.FahrenheitMinimum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.FahrenheitMaximum); }
            }
            else if (units == TpUnits.Kelvin)
            {
                // Kelvin values go into the same three points.
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.KelvinCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.KelvinMinimum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.KelvinMaximum); }
            }

            //3 humidity
            EwsValueItem humidity = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/humidity");
            // As in UpdateLocation, humidity and pressure require only Main.
            if (weather.Main != null) { adapter.ModifyValueItemValue(humidity, weather.Main.Humdity); }
            //4 pressure
            EwsValueItem pressure = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/pressure");
            if (weather.Main != null) { adapter.ModifyValueItemValue(pressure, weather.Main.Pressure); }
            //5 windspeed
            EwsValueItem windspeed = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/windSpeed");
            // Wind speed and direction require Wind. Cloud cover requires Clouds.
            if (weather.Wind != null) { adapter.ModifyValueItemValue(windspeed, weather.Wind.SpeedMetersPerSecond); }

            //clouds
            EwsValueItem cloudCover = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/cloudCover");
            if (weather.Clouds != null) { adapter.ModifyValueItemValue(cloudCover, weather.Clouds.All); }

            EwsValueItem direction = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/windDirection");
            // Direction text is regenerated by directionEnumToString from the entry's Direction
            // value.
            if (weather.Wind != null) { adapter.ModifyValueItemValue(direction, weather.Wind.directionEnumToString(weather.Wind.Direction)); }

            EwsValueItem description = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/description");
            // Description and outlook use the first element of Weathers. Weathers must contain at
            // least one element when it is non-null, or First throws.
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(description, weather.Weathers.First().Description); }
            EwsValueItem outlook = adapter.ValueItems.FirstOrDefault(x => x.AlternateId == bfolder.AlternateId + "/outlook");
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(outlook, weather.Weathers.First().Main); }
        }
        /// <summary>
        /// Creates the points in one 3-hour-slot child folder. The set is like CreateLocation's,
        /// but with description and outlook added and without position, sun times or visibility.
        /// </summary>
        public static void Create5DayPoints(EwsServerDataAdapter adapter, EwsContainerItem folder, Main5Day weather, string city, TpUnits units)
        {
            //create our points
            if (units == TpUnits.Celcius)
            {
                // Celsius branch: the three temperature points are labelled "°C", and their ids
                // match those Update5DayPoints rebuilds.
                var temperature = adapter.AddValueItem(folder.AlternateId + "/temperature", "Temperature", "temperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var minTemperature = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                var maxTemperature = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°C", folder);
                // The three writes need Main and Main.Temperature. The order of writing max,
                // current and min makes no difference.
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.CelsiusMaximum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.CelsiusCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.CelsiusMinimum); }
            }
            else if (units == TpUnits.Farenheight)
            {
                // Fahrenheit branch: same ids, labelled "°F".
                var temperature = adapter.AddValueItem(folder.AlternateId + "/temperature", "Temperature", "temperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var minTemperature = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                var maxTemperature = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "°F", folder);
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.FahrenheitMaximum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.FahrenheitCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.FahrenheitMinimum); }
            }
            else if (units == TpUnits.Kelvin)
            {
                // Kelvin branch: same ids, labelled "K". If units fits none of the three branches,
                // no temperature points are created for this slot.
                var temperature = adapter.AddValueItem(folder.AlternateId + "/temperature", "Temperature", "temperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var minTemperature = adapter.AddValueItem(folder.AlternateId + "/minTemperature", "MinTemperature", "minTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                var maxTemperature = adapter.AddValueItem(folder.AlternateId + "/maxTemperature", "MaxTemperature", "maxTemperature", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "K", folder);
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(maxTemperature, weather.Main.Temperature.KelvinMaximum); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(temperature, weather.Main.Temperature.KelvinCurrent); }
                if (weather.Main != null && weather.Main.Temperature != null) { adapter.ModifyValueItemValue(minTemperature, weather.Main.Temperature.KelvinMinimum); }
            }
            //Humidity
            var humidity = adapter.AddValueItem(folder.AlternateId + "/humidity", "Humidity", "humidity", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "%", folder);
            // Humidity and pressure are filled when Main is present, even if Main.Temperature is
            // missing.
            if (weather.Main != null) { adapter.ModifyValueItemValue(humidity, weather.Main.Humdity); }
            //pressure
            var pressure = adapter.AddValueItem(folder.AlternateId + "/pressure", "pressure", "pressure hpa", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            if (weather.Main != null) { adapter.ModifyValueItemValue(pressure, weather.Main.Pressure); }
            //windspeed
            var windspeed = adapter.AddValueItem(folder.AlternateId + "/windSpeed", "WindSpeed", "windSpeed meters per second", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "m/s", folder);
            // Wind speed is labelled "m/s" and read from Wind.SpeedMetersPerSecond, so it does not
            // follow the temperature units.
            if (weather.Wind != null) { adapter.ModifyValueItemValue(windspeed, weather.Wind.SpeedMetersPerSecond); }




            //cloud cover
            var clouds = adapter.AddValueItem(folder.AlternateId + "/cloudCover", "CloudCover", "cloudCover", EwsValueTypeEnum.Double, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "%", folder);
            // Cloud cover reads Clouds.All, the same field as the current-conditions point.
            if (weather.Clouds != null) { adapter.ModifyValueItemValue(clouds, weather.Clouds.All); }

            var direction = adapter.AddValueItem(folder.AlternateId + "/windDirection", "WindDirection", "windDirection", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            // Wind direction is stored as the text returned by directionEnumToString.
            if (weather.Wind != null) { adapter.ModifyValueItemValue(direction, weather.Wind.directionEnumToString(weather.Wind.Direction)); }
            var description = adapter.AddValueItem(folder.AlternateId + "/description", "description", "description", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            // Description and outlook come from the first element of Weathers, written only when
            // that list is non-null.
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(description, weather.Weathers.First().Description); }
            var outlook = adapter.AddValueItem(folder.AlternateId + "/outlook", "Outlook", "outlook", EwsValueTypeEnum.String, EwsValueWriteableEnum.ReadOnly, EwsValueForceableEnum.Forceable, EwsValueStateEnum.Good, "", folder);
            if (weather.Weathers != null) { adapter.ModifyValueItemValue(outlook, weather.Weathers.First().Main); }
        }
    }
}
