/*
 * Serves the admin pages that manage translation entries. It lists and filters them in a paged
 * grid, adds and edits single entries, exports one language's texts to an Excel sheet, and runs a
 * two-step Excel import. Each action reads or writes entries through the injected translator
 * services, and entries are looked up by TextIdentifier. Classification dropdowns are rebuilt from
 * the active classifications on each form render. The import runs in order: ImportFile parses and
 * checks the uploaded sheet and returns a per-row preview, using only lookups of existing entries;
 * ImportTranslationsConfirmed then receives the posted rows and inserts or merges them.
 */
using AutoMapper;
using ISOMSightServices;
using OfficeOpenXml;
using SOMSight.Models;
using SOMSight.Models.Translator;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels;
using SOMSightModels.Translator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Models = SOMSightModels;

namespace SOMSight.Controllers
{

    /// <summary>
    /// Admin Translator Controller
    /// </summary>    
    [AdminAuthFilter(new string[] { "Administrator", "Consultant", "Tenant Administrator", "Consultant Advanced" })]

    public class AdminTranslatorController : Controller
    {
        // Used only by GenerateResourceFile, to keep the chosen language id under
        // SELECTED_LANGUAGE_ID.
        private readonly ISessionState sessionState;
        // Used only to build the resource file for one language.
        private readonly ITranslatorService translatorService;
        // Handles entry lookup by TextIdentifier or id, insert, update, paged queries and counts.
        private readonly ITranslatorMongoService translatorMongoService;
        private readonly ILanguageMongoService languageMongoService;
        private readonly ITranslationClassificationService translationClassificationService;

        #region Actions

        // Keeps each supplied service for the actions below. None is checked for null, so a
        // missing one only fails when an action uses it.
        public AdminTranslatorController(
            ISessionState pSessionState,
            ITranslatorService pTranslatorService,
            ITranslatorMongoService ptranslatorMongoService,
            ILanguageMongoService pLanguageMongoService,
            ITranslationClassificationService pTranslationClassificationService)
        {
            this.sessionState = pSessionState;
            this.translatorService = pTranslatorService;
            this.translatorMongoService = ptranslatorMongoService;
            this.languageMongoService = pLanguageMongoService;
            this.translationClassificationService = pTranslationClassificationService;

        }

        /// <summary>
        /// Index of Admin Translator
        /// </summary>
        /// <returns>IndexPage</returns>
        public async Task<ActionResult> Index(string pTextIdentifier = null)
        {
            // A missing identifier becomes an empty string, so the view always reads a string from
            // ViewBag.TextIdentifier.
            if (pTextIdentifier != null)
            {
                ViewBag.TextIdentifier = pTextIdentifier;
            }
            else
            {
                ViewBag.TextIdentifier = "";
            }

            // The full language list is the view's model.
            IEnumerable<NS_tblTranslatorLanguageMongoDTO> languages = await languageMongoService.GetLanguagesAsync();

            return View(languages);
        }
        /// <summary>
        /// Add a translation
        /// </summary>
        /// <returns>Partial View</returns>
        [HttpGet]
        public async Task<ActionResult> Add()
        {
            // Text and Value both carry the classification name, so the form posts the name itself
            // rather than an id.
            CreateTranslatorVM _model = new CreateTranslatorVM();
            IEnumerable<TranslationClassificationVM> classificationListAll = Mapper.Map<IEnumerable<TranslationClassificationDTO>, IEnumerable<TranslationClassificationVM>>(await this.translationClassificationService.GetAllActiveClassifications());
            _model.ClassificationList = classificationListAll.Select(x => new SelectListItem()
            {
                Text = x.Classification,
                Value = x.Classification
            });

            return PartialView("_add", _model);
        }
        /// <summary>
        /// Add a Translate
        /// </summary>
        /// <returns>Json Result</returns>
        [HttpPost]
        public async Task<JsonResult> Add(CreateTranslatorVM pModel)
        {
            // TextIdentifier must be unique. The mapped model is inserted only when no entry has
            // this identifier; otherwise an Error status is returned and nothing is written.
            TranslatorLanguageDTO vTag = this.translatorMongoService.GetTagsByText(pModel.TextIdentifier);
            if (vTag == null)
            {
                await translatorMongoService.InsertTranslator(Mapper.Map<CreateTranslatorVM, TranslatorLanguageDTO>(pModel));
                return Json(new GenericMessageVM
                {
                    MessageText = "The Translate was created successfully"
                }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(new GenericMessageVM { Status = "Error", MessageText = "The TextIdentifier already exists" }, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Get a specific translation to modifed its values
        /// </summary>
        /// <param name="pId">Translation Identifier</param>
        /// <returns>PartialView</returns>
        [HttpGet]
        public async Task<ActionResult> Edit(Guid pId)
        {
            // Fields are copied one by one, and only the Traduccions list goes through the mapper.
            TranslatorLanguageDTO _TranslatorDto = await this.translatorMongoService.GetRecordByIdAsync(pId);
            TranslatorVM _model = new TranslatorVM();
            _model.Id = _TranslatorDto.Id;
            _model.TextIdentifier = _TranslatorDto.TextIdentifier;
            _model.Description = _TranslatorDto.Description;
            _model.DefaultText = _TranslatorDto.DefaultText;
            _model.IdSql = _TranslatorDto.IdSql;
            _model.Classification = _TranslatorDto.Classification;
            _model.Traduccions = Mapper.Map<List<TraduccionsDTO>, List<TranslationXLanguage>>(_TranslatorDto.Traduccions);
            // The dropdown is filled from active classifications only, the same way as in Add.
            IEnumerable<TranslationClassificationVM> classificationListAll = Mapper.Map<IEnumerable<TranslationClassificationDTO>, IEnumerable<TranslationClassificationVM>>(await this.translationClassificationService.GetAllActiveClassifications());
            _model.ClassificationList = classificationListAll.Select(x => new SelectListItem()
            {
                Text = x.Classification,
                Value = x.Classification
            });

            return PartialView("_edit", _model);
        }
        /// <summary>
        /// Submit the data of modified translation
        /// </summary>
        /// <param name="pModel">Translation data</param>
        /// <returns>PartialView</returns>
        [HttpPost]
        public async Task<ActionResult> Edit(TranslatorVM pModel)
        {
            // On validation failure the posted model is sent back to the same partial so the user
            // sees the messages.
            if (!ModelState.IsValid)
            {
                return PartialView("_edit", pModel);
            }
            else
            {
                // The whole mapped DTO is written for the entry whose id is pModel.Id.
                var translator = Mapper.Map<TranslatorVM, TranslatorLanguageDTO>(pModel);
                await this.translatorMongoService.UpdateTranslatorAsync(pModel.Id, translator);
                return PartialView("_genericMessage", new GenericMessageVM
                {
                    MessageText = "The plan was updated successfully"
                });
            }
        }
        /// <summary>
        /// Generates Translation Resource File
        /// </summary>
        /// <param name="pLanguajeId">Language Identifier</param>
        public void GenerateResourceFile(String pLanguajeId)
        {
            // The id is put in session first, so it is already stored when the service call runs.
            // The action returns nothing, so the caller gets an empty response.
            this.sessionState.Store("SELECTED_LANGUAGE_ID", pLanguajeId);
            translatorService.SaveTranslationFileObject(pLanguajeId);
        }

        /// <summary>
        /// Translator tools page.
        /// </summary>
        /// <returns>Default view.</returns>
        public ActionResult Translator()
        {
            // Only returns the tools page; its data is loaded by the other actions.
            return View();
        }

        /// <summary>
        /// Get all Languages
        /// </summary>
        /// <returns>Json Result</returns>
        public async Task<JsonResult> getAllLanguagesItems()
        {
            var languages = await this.languageMongoService.GetLanguagesAsync();
            // TranslationXLanguage is reused here as a code and name pair. LanguageCode holds the
            // trimmed language code and TranslationText the trimmed language name, not a
            // translation. Trim throws on a null code or name.
            var languagesList =
                Mapper.Map<IEnumerable<NS_tblTranslatorLanguageMongoDTO>, List<NS_tblTranslatorLanguageMongoDTO>>(languages).
                Select(x =>
                new TranslationXLanguage()
                {
                    LanguageCode = x.CodeLanguage.Trim(),
                    TranslationText = x.Language.Trim()
                });

            return Json(languagesList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get the Records to showing in the grid
        /// </summary>
        /// <param name="pPage">Page Number</param>
        /// <param name="pPageSize">Page Size</param>
        /// <param name="pFilterModel">Filter Data</param>
        /// <returns>PartialView</returns>
        [HttpPost]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize, FilterTranslatorDTO pFilterModel)
        {
            try
            {
                // A missing page number defaults to 1 and a missing size to 2. For example, pPage
                // = 3 with no pPageSize asks for page 3 with 2 items.
                int _pageNumber = (pPage ?? 1);
                int _pageSize = (pPageSize ?? 2);
                var _model = new TranslatorGridVM();
                // The page of entries and the total count below use the same filter, so the pager
                // counts only matching entries.
                _model.Details = Mapper.Map<IEnumerable<TranslatorLanguageDTO>, List<TranslatorVMDetail>>(await this.translatorMongoService.GetTranslatorAsync(_pageNumber, _pageSize, pFilterModel));
                _model.PageSettings = new NSPageSettings();
                _model.PageSettings.page = _pageNumber;
                _model.PageSettings.size = _pageSize;
                _model.PageSettings.dataItems = await this.translatorMongoService.GetAllNumberOfItemsAsync(pFilterModel);
                return PartialView("_translatorGrid", _model);
            }
            catch (Exception ex)
            {
                // Any failure goes on to the caller.
                throw ex;
            }

        }
        // Returns the filter partial with the posted grid model, after adding the active
        // classifications as dropdown options.
        [HttpPost]
        public async Task<PartialViewResult> Filter(TranslatorGridVM pFilterModel)
        {
            #region  Classification Filter

            IEnumerable<TranslationClassificationVM> classificationListAll = Mapper.Map<IEnumerable<TranslationClassificationDTO>, IEnumerable<TranslationClassificationVM>>(await this.translationClassificationService.GetAllActiveClassifications());
            pFilterModel.ClassificationList = classificationListAll.Select(x => new SelectListItem()
            {
                Text = x.Classification,
                Value = x.Classification
            });

            #endregion
            return PartialView("_filterTranslator", pFilterModel);
        }

        /// <summary>
        /// Export by language
        /// </summary>
        /// <param name="pLanguageId">Translation Language Code</param>
        /// <returns>Excel File</returns>
        public async Task<ActionResult> ExportByLanguage(String pLanguageId)
        {
            // Declared outside the try so that finally can dispose the package whether a file or
            // the error view is returned.
            ExcelPackage excel = null;
            try
            {
                // A fresh filter is used, so the export is not narrowed by any filter set in the
                // grid.
                FilterTranslatorDTO _objFilter = new FilterTranslatorDTO();
                List<TranslatorExcelDownloadDTO> Tags = new List<TranslatorExcelDownloadDTO>();
                excel = new ExcelPackage();
                var filename = "Translations_" + pLanguageId + ".xlsx";
                var mimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                // Loads the entries to export.
                List<TranslatorLanguageDTO> _Translations = (await this.translatorMongoService.GetTranslatorAsync(_objFilter)).ToList();

                foreach (TranslatorLanguageDTO vTranslation in _Translations)
                {
                    // One sheet row is built per entry. A null Description or Classification
                    // becomes an empty string.
                    Tags.Add(new TranslatorExcelDownloadDTO
                    {
                        TextIdentifier = vTranslation.TextIdentifier,
                        DefaultText = vTranslation.DefaultText,
                        Description = vTranslation.Description ?? "",
                        Classification = vTranslation.Classification ?? "",
                        Translation = vTranslation.Traduccions == null || vTranslation.Traduccions.SingleOrDefault(d => d.LanguageCode == pLanguageId) == null ? "" : vTranslation.Traduccions.SingleOrDefault(d => d.LanguageCode == pLanguageId).TranslationText
                    });
                }

                var worksheet = excel.Workbook.Worksheets.Add("Translations");
                // Starts at A1 with a header row built from the DTO's properties, so the data
                // starts on row 2.
                worksheet.Cells[1, 1].LoadFromCollection(Tags, true);

                // Bolds the first five header cells, A1 to E1.
                using (var range = worksheet.Cells[1, 1, 1, 5])
                {
                    range.Style.Font.Bold = true;
                }
                // Column widths are fitted after the data is loaded, so they follow the longest
                // values.
                worksheet.Cells.AutoFitColumns();
                byte[] fileData;
                using (var stream = new MemoryStream())
                {
                    // The workbook is turned into bytes here, before finally disposes the package.
                    excel.SaveAs(stream);
                    fileData = stream.ToArray();
                }

                // For example, pLanguageId "es" downloads as Translations_es.xlsx.
                return File(fileData, mimeType, filename);
            }
            catch (Exception)
            {
                // Any failure returns a generic message partial in place of the file.
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "There was an error" });
            }
            finally
            {
                excel?.Dispose();
            }
        }

        // Lists three roles and leaves out Consultant Advanced, which the class-level list
        // includes. How the two attributes combine depends on AdminAuthFilter.
        [HttpGet]
        [AdminAuthFilter(new string[] { "Administrator", "Consultant", "Tenant Administrator" })]
        public ActionResult Import()
        {
            return PartialView("_importTranslator");
        }

        [HttpPost]
        public ActionResult ImportFile(System.Web.HttpPostedFileBase someFile, string pLanguageId)
        {
            // Collects one entry per data row, or a single error entry. Every response sets Error
            // to true, so the per-row ErrorDescription is what tells problem rows apart.
            List<TranslatorExcelDTO> vTranslations = new List<TranslatorExcelDTO>();
            ExcelPackage package = null;

            try
            {
                TranslatorExcelDTO _Translation;
                string vFilename = someFile.FileName;
                // The extension is the text after the last dot. For example, "list.final.xlsx"
                // gives "xlsx". The check is case-sensitive, so "XLSX" is rejected, and a name
                // with no dot yields the whole name.
                var vFilenameExtension = vFilename.Split('.');
                var vExtension = vFilenameExtension[vFilenameExtension.Length - 1];

                if (vExtension == "xlsx" || vExtension == "xls")
                {
                    package = new ExcelPackage(someFile.InputStream);
                    // Only the first worksheet is read, whatever its name.
                    var worksheet = package.Workbook.Worksheets.FirstOrDefault();
                    if (worksheet != null)
                    {
                        // Dimension is null for a blank sheet, and End.Row of 1 means only a
                        // header row. The exception is turned into an error row by the catch.
                        if (worksheet.Dimension == null || worksheet.Dimension.End.Row <= 1)
                        {
                            throw new Exception("The worksheet is empty");
                        }

                        // Row 1 is treated as the header. Columns are fixed: 1 TextIdentifier, 2
                        // DefaultText, 3 Description, 4 Classification, 5 Translation. Empty cells
                        // become "" and values are trimmed.
                        for (int vRow = 2; vRow <= worksheet.Dimension.End.Row; vRow++)
                        {
                            _Translation = new TranslatorExcelDTO();
                            // Fila keeps the sheet row number.
                            _Translation.Fila = vRow;
                            _Translation.TextIdentifier = worksheet.Cells[vRow, 1].Value == null ? "" : worksheet.Cells[vRow, 1].Value.ToString().Trim();
                            _Translation.DefaultText = worksheet.Cells[vRow, 2].Value == null ? "" : worksheet.Cells[vRow, 2].Value.ToString().Trim();
                            _Translation.Description = worksheet.Cells[vRow, 3].Value == null ? "" : worksheet.Cells[vRow, 3].Value.ToString().Trim();
                            _Translation.Classification = worksheet.Cells[vRow, 4].Value == null ? "" : worksheet.Cells[vRow, 4].Value.ToString().Trim();
                            _Translation.Translation = worksheet.Cells[vRow, 5].Value == null ? "" : worksheet.Cells[vRow, 5].Value.ToString().Trim();
                            _Translation.LanguageCode = pLanguageId;

                            // The checks run in order and the later ones are skipped once one
                            // fails, so each row carries at most one ErrorDescription.
                            bool vIsClear = true;
                            if (string.IsNullOrEmpty(_Translation.TextIdentifier))
                            {
                                vIsClear = false;
                                _Translation.ErrorDescription = "TextIdentifier is required";
                            }

                            if (vIsClear)
                            {
                                // Compares against rows already collected, so the first row with
                                // an identifier passes and later repeats are flagged. The
                                // comparison is case-sensitive.
                                if (vTranslations.Exists(d => d.TextIdentifier == _Translation.TextIdentifier))
                                {
                                    vIsClear = false;
                                    _Translation.ErrorDescription = "TextIdentifier already exists";
                                }
                            }

                            if (vIsClear)
                            {
                                // Whether an entry with this identifier already exists decides
                                // between Creation and Modification.
                                var vTag = this.translatorMongoService.GetTagsByText(_Translation.TextIdentifier);
                                if (vTag == null)
                                {
                                    // Creation is set before the DefaultText check, so a row can
                                    // show Creation together with an error.
                                    _Translation.ActionTranslatorAdministrator = "Creation";
                                    if (string.IsNullOrEmpty(_Translation.DefaultText))
                                    {
                                        vIsClear = false;
                                        _Translation.ErrorDescription = "DefaultText is required for new records";
                                    }
                                    if (string.IsNullOrEmpty(_Translation.Translation))
                                    {
                                        _Translation.ActionTranlationByLanguage = "N/A";
                                    }
                                    else
                                    {
                                        _Translation.ActionTranlationByLanguage = "Creation";
                                    }
                                }
                                else
                                {
                                    // N/A when all three entry fields are empty, because the
                                    // confirmed import keeps stored values for empty fields and so
                                    // would change nothing.
                                    if (string.IsNullOrEmpty(_Translation.DefaultText) && string.IsNullOrEmpty(_Translation.Description) && string.IsNullOrEmpty(_Translation.Classification))
                                    {
                                        _Translation.ActionTranslatorAdministrator = "N/A";
                                    }
                                    else
                                    {
                                        _Translation.ActionTranslatorAdministrator = "Modification";
                                    }

                                    if (string.IsNullOrEmpty(_Translation.Translation))
                                    {
                                        _Translation.ActionTranlationByLanguage = "N/A";
                                    }
                                    else
                                    {
                                        // Modification when the entry already has a translation
                                        // for this language code, Creation when it has none or has
                                        // no Traduccions list.
                                        bool vExistsTagByLanguageCode = false;
                                        if (vTag.Traduccions != null)
                                        {
                                            vExistsTagByLanguageCode = vTag.Traduccions.Exists(d => d.LanguageCode == _Translation.LanguageCode);
                                        }

                                        if (vExistsTagByLanguageCode)
                                        {
                                            _Translation.ActionTranlationByLanguage = "Modification";
                                        }
                                        else
                                        {
                                            _Translation.ActionTranlationByLanguage = "Creation";
                                        }
                                    }
                                }
                            }

                            vTranslations.Add(_Translation);
                        }

                        // The default comparer puts null first, so descending order puts rows with
                        // an ErrorDescription before clean rows. The two action labels then sort
                        // each group alphabetically.
                        vTranslations = vTranslations.OrderByDescending(d => d.ErrorDescription).ThenBy(d => d.ActionTranslatorAdministrator).ThenBy(d => d.ActionTranlationByLanguage).ToList();

                        return Json(new { Error = true, Translations = vTranslations }, JsonRequestBehavior.AllowGet);

                    }

                    // Reached when the workbook has no worksheet at all.
                    vTranslations.Add(new TranslatorExcelDTO { ErrorDescription = "We cant find the Traduccions worksheet." });
                    return Json(new { Error = true, Translations = vTranslations }, JsonRequestBehavior.AllowGet);

                }

                // Reached when the extension is neither xlsx nor xls.
                vTranslations.Add(new TranslatorExcelDTO { ErrorDescription = "You may attach only excel files" });
                return Json(new { Error = true, Translations = vTranslations }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // The exception message becomes one error row. Rows collected before the failure
                // stay in the list.
                vTranslations.Add(new TranslatorExcelDTO { ErrorDescription = ex.Message });
                return Json(new { Error = true, Translations = vTranslations }, JsonRequestBehavior.AllowGet);
            }
            finally
            {
                package?.Dispose();
            }
        }

        [HttpPost]
        public async Task<ActionResult> ImportTranslationsConfirmed(List<TranslatorExcelDTO> itemsImport)
        {
            // Rows are handled in order, and each is looked up again by TextIdentifier, so insert
            // or update follows the stored state now, not the actions shown in the preview.
            foreach (TranslatorExcelDTO item in itemsImport)
            {
                var traduccionActual = translatorMongoService.GetTagsByText(item.TextIdentifier);
                if (traduccionActual == null)  //inserta nuevo
                {
                    // A new entry gets a Traduccions list only when the row has translation text.
                    var nuevaTraduccion = new TranslatorLanguageDTO();
                    nuevaTraduccion.TextIdentifier = item.TextIdentifier;
                    nuevaTraduccion.DefaultText = item.DefaultText;
                    nuevaTraduccion.Description = item.Description;
                    nuevaTraduccion.Classification = item.Classification;

                    if (!String.IsNullOrEmpty(item.Translation))
                    {
                        nuevaTraduccion.Traduccions = new List<TraduccionsDTO>();
                        nuevaTraduccion.Traduccions.Add(new TraduccionsDTO { LanguageCode = item.LanguageCode, TranslationText = item.Translation });
                    }

                    await translatorMongoService.InsertTranslator(nuevaTraduccion);
                }
                else //actualiza
                {
                    // An empty imported field keeps the stored value, so a blank cell never clears
                    // data.
                    traduccionActual.DefaultText = string.IsNullOrEmpty(item.DefaultText) ? traduccionActual.DefaultText : item.DefaultText;
                    traduccionActual.Description = string.IsNullOrEmpty(item.Description) ? traduccionActual.Description : item.Description;
                    traduccionActual.Classification = string.IsNullOrEmpty(item.Classification) ? traduccionActual.Classification : item.Classification;

                    if (!String.IsNullOrEmpty(item.Translation))
                    {
                        // Finds this language's translation. If there is none, one is added
                        // (creating the list when null); otherwise its text is replaced in place.
                        TraduccionsDTO vUpdateTranslation = null;
                        if (traduccionActual.Traduccions != null)
                        {
                            vUpdateTranslation = traduccionActual.Traduccions.SingleOrDefault(d => d.LanguageCode == item.LanguageCode);
                        }

                        if (vUpdateTranslation == null)
                        {
                            if (traduccionActual.Traduccions == null)
                            {
                                traduccionActual.Traduccions = new List<TraduccionsDTO>();
                            }

                            traduccionActual.Traduccions.Add(new TraduccionsDTO { LanguageCode = item.LanguageCode, TranslationText = item.Translation });
                        }
                        else
                        {
                            vUpdateTranslation.TranslationText = item.Translation;
                        }
                    }
                    // The whole merged entry is written under its TextIdentifier.
                    await translatorMongoService.UpsertImportTranslator(item.TextIdentifier, traduccionActual);
                }
            }


            // A single message is returned after all rows have been written.
            return PartialView("_GenericMessageImport", new GenericMessageVM { MessageText = "Import translation was finished" });

        }

        #endregion
    }
}
