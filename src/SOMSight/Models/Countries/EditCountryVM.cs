/*
 * Edit form for a country: its name, an optional region id and the region choices for a dropdown.
 */
using System;
using System.Web.Mvc;

namespace SOMSight.Models.Countries
{
    public class EditCountryVM
    {
        public int Id { get; set; }

        public int? RegionId { get; set; }

        public SelectList RegionList { get; set; }

        public string CountryName { get; set; }
    }
}
