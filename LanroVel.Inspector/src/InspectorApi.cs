/*
 * Declares the Newtonsoft.Json data shapes that inspection results are read into: measured
 * features, comparison points, profiles, projects, references and their targets, reports and
 * report items. Each public property is tied to a JSON key through JsonProperty, and many keys
 * contain spaces or punctuation, so the C# name and the wire name differ. Numeric values are
 * nullable, so a key missing from the payload stays null instead of becoming zero. Resource sits
 * at the root of the project, reference, target, report and report item classes and carries the
 * converter attribute that picks a concrete class from the schemaType value. Project and Report
 * also hold lists without JsonProperty names, created empty in their constructors.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using Newtonsoft.Json;
using MimeKit;

namespace LanroVel.Inspector
{
		/// <summary>
		/// A measured point feature. It holds the same deviation and local-plane keys that Polygon
		/// and Rectangle declare, plus the two C-S keys. Each of these classes declares its own
		/// copy, so renaming or retyping one shared key means editing all three.
		/// </summary>
		public class Point : Feature {

				/// <summary>
				/// Kept as the raw string the payload sends; nothing here converts it to a bool or
				/// an enum.
				/// </summary>
				[JsonProperty(PropertyName = "C-S Best-Fit")]
				public string CSBestFit { get; set; }

				[JsonProperty(PropertyName = "C-S Name")]
				public string CSName { get; set; }

				[JsonProperty(PropertyName = "Datum Label")]
				public string DatumLabel { get; set; }

				[JsonProperty(PropertyName = "Fit Type")]
				public string FitType { get; set; }

				/// <summary>
				/// The Local Plane keys repeat the plain Max, Min, Mean, RMS and Std Dev set
				/// further down in separate nullable fields, so one group may be filled while the
				/// other is null.
				/// </summary>
				[JsonProperty(PropertyName = "Local Plane Fit Type")]
				public string LocalPlaneFitType { get; set; }

				[JsonProperty(PropertyName = "Local Plane Max Dev")]
				public double? LocalPlaneMaxDev { get; set; }

				/// <summary>
				/// Indexes and counts use long?, so an absent key reads as null rather than 0. That
				/// keeps "no data" apart from a real index of 0.
				/// </summary>
				[JsonProperty(PropertyName = "Local Plane Max Dev Index")]
				public long? LocalPlaneMaxDevIndex { get; set; }

				[JsonProperty(PropertyName = "Local Plane Mean Dev")]
				public double? LocalPlaneMeanDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Min Dev")]
				public double? LocalPlaneMinDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Min Dev Index")]
				public long? LocalPlaneMinDevIndex { get; set; }

				[JsonProperty(PropertyName = "Local Plane No. Pts")]
				public long? LocalPlaneNoPts { get; set; }

				[JsonProperty(PropertyName = "Local Plane RMS Dev")]
				public double? LocalPlaneRMSDev { get; set; }

				/// <summary>
				/// Outlier flags are strings, not bools, so callers compare against the text the
				/// server sends.
				/// </summary>
				[JsonProperty(PropertyName = "Local Plane Rejects Outliers")]
				public string LocalPlaneRejectsOutliers { get; set; }

				[JsonProperty(PropertyName = "Local Plane Std Dev")]
				public double? LocalPlaneStdDev { get; set; }

				[JsonProperty(PropertyName = "Max Dev")]
				public double? MaxDev { get; set; }

				[JsonProperty(PropertyName = "Max Dev Index")]
				public long? MaxDevIndex { get; set; }

				[JsonProperty(PropertyName = "Mean Dev")]
				public double? MeanDev { get; set; }

				[JsonProperty(PropertyName = "Meas Method")]
				public string MeasMethod { get; set; }

				[JsonProperty(PropertyName = "Min Dev")]
				public double? MinDev { get; set; }

				[JsonProperty(PropertyName = "Min Dev Index")]
				public long? MinDevIndex { get; set; }

				[JsonProperty(PropertyName = "No. Pts")]
				public long? NoPts { get; set; }

				[JsonProperty(PropertyName = "RMS Dev")]
				public double? RMSDev { get; set; }

				[JsonProperty(PropertyName = "Rejects Outliers")]
				public string RejectsOutliers { get; set; }

				[JsonProperty(PropertyName = "Std Dev")]
				public double? StdDev { get; set; }

		}

		/// <summary>
		/// Member for member the same keys as Rectangle, and Point's set without the C-S pair.
		/// Because each class declares its own properties, the JSON name strings must be kept in
		/// step by hand across all three.
		/// </summary>
		public class Polygon : Feature {

				[JsonProperty(PropertyName = "Datum Label")]
				public string DatumLabel { get; set; }

				[JsonProperty(PropertyName = "Fit Type")]
				public string FitType { get; set; }

				[JsonProperty(PropertyName = "Local Plane Fit Type")]
				public string LocalPlaneFitType { get; set; }

				[JsonProperty(PropertyName = "Local Plane Max Dev")]
				public double? LocalPlaneMaxDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Max Dev Index")]
				public long? LocalPlaneMaxDevIndex { get; set; }

				[JsonProperty(PropertyName = "Local Plane Mean Dev")]
				public double? LocalPlaneMeanDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Min Dev")]
				public double? LocalPlaneMinDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Min Dev Index")]
				public long? LocalPlaneMinDevIndex { get; set; }

				[JsonProperty(PropertyName = "Local Plane No. Pts")]
				public long? LocalPlaneNoPts { get; set; }

				[JsonProperty(PropertyName = "Local Plane RMS Dev")]
				public double? LocalPlaneRMSDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Rejects Outliers")]
				public string LocalPlaneRejectsOutliers { get; set; }

				[JsonProperty(PropertyName = "Local Plane Std Dev")]
				public double? LocalPlaneStdDev { get; set; }

				[JsonProperty(PropertyName = "Max Dev")]
				public double? MaxDev { get; set; }

				[JsonProperty(PropertyName = "Max Dev Index")]
				public long? MaxDevIndex { get; set; }

				[JsonProperty(PropertyName = "Mean Dev")]
				public double? MeanDev { get; set; }

				[JsonProperty(PropertyName = "Meas Method")]
				public string MeasMethod { get; set; }

				[JsonProperty(PropertyName = "Min Dev")]
				public double? MinDev { get; set; }

				[JsonProperty(PropertyName = "Min Dev Index")]
				public long? MinDevIndex { get; set; }

				[JsonProperty(PropertyName = "No. Pts")]
				public long? NoPts { get; set; }

				[JsonProperty(PropertyName = "RMS Dev")]
				public double? RMSDev { get; set; }

				[JsonProperty(PropertyName = "Rejects Outliers")]
				public string RejectsOutliers { get; set; }

				[JsonProperty(PropertyName = "Std Dev")]
				public double? StdDev { get; set; }

		}

		/// <summary>
		/// Declares only a measuring method and a point count of its own. Under Newtonsoft's
		/// default settings, payload keys with no matching property are skipped rather than raising
		/// an error.
		/// </summary>
		public class Polyline : Feature {

				[JsonProperty(PropertyName = "Meas Method")]
				public string MeasMethod { get; set; }

				[JsonProperty(PropertyName = "No. Pts")]
				public long? NoPts { get; set; }

		}

		/// <summary>
		/// Keeps six separate nullable deviation fields, a + key and a - key for each of X, Y and
		/// Z, rather than one value per axis.
		/// </summary>
		public class PolylineComparisonPoint : ComparisonPoint {

				[JsonProperty(PropertyName = "Dev +X")]
				public double? DevPlusX { get; set; }

				[JsonProperty(PropertyName = "Dev +Y")]
				public double? DevPlusY { get; set; }

				[JsonProperty(PropertyName = "Dev +Z")]
				public double? DevPlusZ { get; set; }

				[JsonProperty(PropertyName = "Dev -X")]
				public double? DevMinusX { get; set; }

				[JsonProperty(PropertyName = "Dev -Y")]
				public double? DevMinusY { get; set; }

				[JsonProperty(PropertyName = "Dev -Z")]
				public double? DevMinusZ { get; set; }

				/// <summary>
				/// Arrives as a single string, not a list, so any separate entries inside it must
				/// be split by the reader.
				/// </summary>
				[JsonProperty(PropertyName = "Meas Polylines")]
				public string MeasPolylines { get; set; }

		}

		/// <summary>
		/// Holds offsets, measured positions, zone size and direction values for a profile. Members
		/// typed XYZ and IJK are nested JSON objects read into those types, and each is null when
		/// its key is absent.
		/// </summary>
		public class Profile : MeasurementObject {

				[JsonProperty(PropertyName = "A1 Offset")]
				public double? A1Offset { get; set; }

				[JsonProperty(PropertyName = "A2 Offset")]
				public double? A2Offset { get; set; }

				[JsonProperty(PropertyName = "B1 Offset")]
				public double? B1Offset { get; set; }

				[JsonProperty(PropertyName = "B2 Offset")]
				public double? B2Offset { get; set; }

				[JsonProperty(PropertyName = "C-S Name")]
				public string CSName { get; set; }

				[JsonProperty(PropertyName = "Idx")]
				public long? Idx { get; set; }

				[JsonProperty(PropertyName = "Meas A Ctr")]
				public XYZ MeasACtr { get; set; }

				[JsonProperty(PropertyName = "Meas A Highest Pt")]
				public XYZ MeasAHighestPt { get; set; }

				[JsonProperty(PropertyName = "Meas A Max Curvature Pt")]
				public XYZ MeasAMaxCurvaturePt { get; set; }

				[JsonProperty(PropertyName = "Meas A1")]
				public XYZ MeasA1 { get; set; }

				[JsonProperty(PropertyName = "Meas A2")]
				public XYZ MeasA2 { get; set; }

				[JsonProperty(PropertyName = "Meas AE")]
				public XYZ MeasAE { get; set; }

				[JsonProperty(PropertyName = "Meas B Ctr")]
				public XYZ MeasBCtr { get; set; }

				[JsonProperty(PropertyName = "Meas B Highest Pt")]
				public XYZ MeasBHighestPt { get; set; }

				[JsonProperty(PropertyName = "Meas B1")]
				public XYZ MeasB1 { get; set; }

				[JsonProperty(PropertyName = "Meas B2")]
				public XYZ MeasB2 { get; set; }

				[JsonProperty(PropertyName = "Meas BE")]
				public XYZ MeasBE { get; set; }

				[JsonProperty(PropertyName = "Meas Method")]
				public string MeasMethod { get; set; }

				[JsonProperty(PropertyName = "Meas Zone Ctr")]
				public XYZ MeasZoneCtr { get; set; }

				/// <summary>
				/// Zone height and width each pair a nullable magnitude with an IJK member read
				/// from its own key. The pairs are independent, so one may be set while the other
				/// is null.
				/// </summary>
				[JsonProperty(PropertyName = "Meas Zone Height")]
				public double? MeasZoneHeight { get; set; }

				[JsonProperty(PropertyName = "Meas Zone Height IJK")]
				public IJK MeasZoneHeightIJK { get; set; }

				[JsonProperty(PropertyName = "Meas Zone IJK")]
				public IJK MeasZoneIJK { get; set; }

				[JsonProperty(PropertyName = "Meas Zone Width")]
				public double? MeasZoneWidth { get; set; }

				[JsonProperty(PropertyName = "Meas Zone Width IJK")]
				public IJK MeasZoneWidthIJK { get; set; }

				[JsonProperty(PropertyName = "Nom Method")]
				public string NomMethod { get; set; }

				/// <summary>
				/// Stored as text exactly as received; nothing in this class runs or parses it.
				/// </summary>
				[JsonProperty(PropertyName = "Object Meas Script")]
				public string ObjectMeasScript { get; set; }

				[JsonProperty(PropertyName = "Type")]
				public string Type { get; set; }

		}

		/// <summary>
		/// Project metadata read from JSON, plus a list of pieces that has no JsonProperty name.
		/// </summary>
		public class Project : Resource {

				[JsonProperty(PropertyName = "Custom Properties")]
				public List<CustomProperty> CustomProperties { get; set; }

				[JsonProperty(PropertyName = "Customer Name")]
				public string CustomerName { get; set; }

				[JsonProperty(PropertyName = "Drawing Number")]
				public string DrawingNumber { get; set; }

				[JsonProperty(PropertyName = "Name")]
				public string Name { get; set; }

				[JsonProperty(PropertyName = "Organization")]
				public string Organization { get; set; }

				[JsonProperty(PropertyName = "Part Name")]
				public string PartName { get; set; }

				[JsonProperty(PropertyName = "Part Number")]
				public string PartNumber { get; set; }

				[JsonProperty(PropertyName = "Production Order")]
				public string ProductionOrder { get; set; }

				/// <summary>
				/// With no JsonProperty attribute, Newtonsoft still maps this public property under
				/// its own name "listPieces". A payload key with that name would therefore fill it.
				/// </summary>
				public List<PieceBase> listPieces { get; set; }
				public Project()
				{
						// Created empty here so callers can add pieces straight away without a
						// null check. When the JSON has no listPieces key, the list stays empty.
						listPieces = new List<PieceBase>();
				}

		}

		/// <summary>
		/// Adds no members, so it carries only what CustomMeasurement declares.
		/// </summary>
		public class QualitativeCustomMeasurement : CustomMeasurement {
		}

		/// <summary>
		/// Same keys as Polygon; the note there on keeping the copies in step applies here too.
		/// </summary>
		public class Rectangle : Feature {

				[JsonProperty(PropertyName = "Datum Label")]
				public string DatumLabel { get; set; }

				[JsonProperty(PropertyName = "Fit Type")]
				public string FitType { get; set; }

				[JsonProperty(PropertyName = "Local Plane Fit Type")]
				public string LocalPlaneFitType { get; set; }

				[JsonProperty(PropertyName = "Local Plane Max Dev")]
				public double? LocalPlaneMaxDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Max Dev Index")]
				public long? LocalPlaneMaxDevIndex { get; set; }

				[JsonProperty(PropertyName = "Local Plane Mean Dev")]
				public double? LocalPlaneMeanDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Min Dev")]
				public double? LocalPlaneMinDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Min Dev Index")]
				public long? LocalPlaneMinDevIndex { get; set; }

				[JsonProperty(PropertyName = "Local Plane No. Pts")]
				public long? LocalPlaneNoPts { get; set; }

				[JsonProperty(PropertyName = "Local Plane RMS Dev")]
				public double? LocalPlaneRMSDev { get; set; }

				[JsonProperty(PropertyName = "Local Plane Rejects Outliers")]
				public string LocalPlaneRejectsOutliers { get; set; }

				[JsonProperty(PropertyName = "Local Plane Std Dev")]
				public double? LocalPlaneStdDev { get; set; }

				[JsonProperty(PropertyName = "Max Dev")]
				public double? MaxDev { get; set; }

				[JsonProperty(PropertyName = "Max Dev Index")]
				public long? MaxDevIndex { get; set; }

				[JsonProperty(PropertyName = "Mean Dev")]
				public double? MeanDev { get; set; }

				[JsonProperty(PropertyName = "Meas Method")]
				public string MeasMethod { get; set; }

				[JsonProperty(PropertyName = "Min Dev")]
				public double? MinDev { get; set; }

				[JsonProperty(PropertyName = "Min Dev Index")]
				public long? MinDevIndex { get; set; }

				[JsonProperty(PropertyName = "No. Pts")]
				public long? NoPts { get; set; }

				[JsonProperty(PropertyName = "RMS Dev")]
				public double? RMSDev { get; set; }

				[JsonProperty(PropertyName = "Rejects Outliers")]
				public string RejectsOutliers { get; set; }

				[JsonProperty(PropertyName = "Std Dev")]
				public double? StdDev { get; set; }

		}

		/// <summary>
		/// A named reference with a list of media links. Medias is null rather than empty when its
		/// key is missing, because nothing initializes it.
		/// </summary>
		public class Reference : Resource {

				[JsonProperty(PropertyName = "Medias")]
				public List<HATEOASLink> Medias { get; set; }

				[JsonProperty(PropertyName = "Name")]
				public string Name { get; set; }

		}

		/// <summary>
		/// Base for ReferenceTargetArea and ReferenceTargetLine, which inherit its name, type,
		/// tolerance, matched point and distance keys.
		/// </summary>
		public class ReferenceTarget : Resource {

				[JsonProperty(PropertyName = "Constrained Dist")]
				public double? ConstrainedDist { get; set; }

				/// <summary>
				/// Held as a string even though the neighbouring Constrained Dist is a number.
				/// </summary>
				[JsonProperty(PropertyName = "Constrained Dist All Dir")]
				public string ConstrainedDistAllDir { get; set; }

				[JsonProperty(PropertyName = "Matched Pt")]
				public XYZ MatchedPt { get; set; }

				[JsonProperty(PropertyName = "Name")]
				public string Name { get; set; }

				[JsonProperty(PropertyName = "Surf Dist")]
				public double? SurfDist { get; set; }

				[JsonProperty(PropertyName = "Tol")]
				public double? Tol { get; set; }

				[JsonProperty(PropertyName = "True Dist")]
				public double? TrueDist { get; set; }

				[JsonProperty(PropertyName = "Type")]
				public string Type { get; set; }

				[JsonProperty(PropertyName = "X Dist")]
				public double? XDist { get; set; }

				[JsonProperty(PropertyName = "Y Dist")]
				public double? YDist { get; set; }

				[JsonProperty(PropertyName = "Z Dist")]
				public double? ZDist { get; set; }

		}

		/// <summary>
		/// Adds the area-specific keys on top of ReferenceTarget. Data is a single string, so any
		/// structure inside it must be parsed by the reader.
		/// </summary>
		public class ReferenceTargetArea : ReferenceTarget {

				[JsonProperty(PropertyName = "Align Dir")]
				public string AlignDir { get; set; }

				[JsonProperty(PropertyName = "Data")]
				public string Data { get; set; }

				[JsonProperty(PropertyName = "Datum Label")]
				public string DatumLabel { get; set; }

				[JsonProperty(PropertyName = "Meas Method")]
				public string MeasMethod { get; set; }

				[JsonProperty(PropertyName = "Retraction Dist")]
				public double? RetractionDist { get; set; }

				[JsonProperty(PropertyName = "Shape")]
				public string Shape { get; set; }

		}

		/// <summary>
		/// Line target with origin, orientation, length, sampling and retraction keys on top of
		/// ReferenceTarget. It shares Align Dir, Data, Datum Label and Meas Method with the area
		/// target, but declares them separately.
		/// </summary>
		public class ReferenceTargetLine : ReferenceTarget {

				[JsonProperty(PropertyName = "Align Dir")]
				public string AlignDir { get; set; }

				[JsonProperty(PropertyName = "Data")]
				public string Data { get; set; }

				[JsonProperty(PropertyName = "Datum Label")]
				public string DatumLabel { get; set; }

				[JsonProperty(PropertyName = "Len")]
				public double? Len { get; set; }

				[JsonProperty(PropertyName = "Line Shape")]
				public string LineShape { get; set; }

				/// <summary>
				/// The JSON key contains a hyphen, which is why the C# name spells it PtToPlane.
				/// </summary>
				[JsonProperty(PropertyName = "Max Pt-to-Plane Dist")]
				public double? MaxPtToPlaneDist { get; set; }

				[JsonProperty(PropertyName = "Meas Method")]
				public string MeasMethod { get; set; }

				[JsonProperty(PropertyName = "Orientation")]
				public IJK Orientation { get; set; }

				[JsonProperty(PropertyName = "Origin")]
				public XYZ Origin { get; set; }

				[JsonProperty(PropertyName = "Retraction Dist")]
				public double? RetractionDist { get; set; }

				[JsonProperty(PropertyName = "Sampling Step")]
				public double? SamplingStep { get; set; }

				[JsonProperty(PropertyName = "Shank Rad")]
				public double? ShankRad { get; set; }

		}

		/// <summary>
		/// A named report, plus lists of snapshots and features that carry no JsonProperty names;
		/// Newtonsoft maps them, if at all, under their C# names.
		/// </summary>
		public class Report : Resource {

				[JsonProperty(PropertyName = "Name")]
				public string Name { get; set; }

				public List<Snapshot> listSnapshots { get; set; }
				public List<Feature> listFeatures { get; set; }
				public Report()
				{
						// Both lists start empty, so a new Report never exposes null collections.
						// If the JSON sets either key to null, that value overrides this.
						listSnapshots = new List<Snapshot>();
						listFeatures = new List<Feature>();
				}

		}

		/// <summary>
		/// Adds no members. It is the common base of ReportItemSnapshot and ReportItemTable, so a
		/// value typed as ReportItem can hold either.
		/// </summary>
		public class ReportItem : Resource {
		}

		public class ReportItemSnapshot : ReportItem {

				/// <summary>
				/// Height and Width are long?, so a size absent from the JSON reads as null rather
				/// than 0.
				/// </summary>
				[JsonProperty(PropertyName = "Height")]
				public long? Height { get; set; }

				[JsonProperty(PropertyName = "Medias")]
				public List<HATEOASLink> Medias { get; set; }

				[JsonProperty(PropertyName = "Name")]
				public string Name { get; set; }

				[JsonProperty(PropertyName = "Width")]
				public long? Width { get; set; }

		}

		public class ReportItemTable : ReportItem {

				/// <summary>
				/// A nested list of strings in which every cell is text, so numbers in it must be
				/// parsed by whoever reads them. Nothing here requires the inner lists to share a
				/// length.
				/// </summary>
				[JsonProperty(PropertyName = "Content")]
				public List<List<string>> Content { get; set; }

				[JsonProperty(PropertyName = "Name")]
				public string Name { get; set; }

		}

		/// <summary>
		/// Every Resource subtype is read through IMOpenAPI.DiscriminatorConverter, keyed on the
		/// JSON "schemaType" value and looked up within the LanroVel.Inspector namespace, so a
		/// class added here must keep its name matching the schema type the server sends or it
		/// cannot be picked.
		/// </summary>
		[JsonConverter(typeof(IMOpenAPI.DiscriminatorConverter), new object[] { typeof(Resource), "schemaType", "LanroVel.Inspector" })]
		public class Resource {

				[JsonProperty(PropertyName = "Id")]
				public string Id { get; set; }

				[JsonProperty(PropertyName = "Links")]
				public List<HATEOASLink> Links { get; set; }

				[JsonProperty(PropertyName = "SchemaTypeHierarchy")]
				public List<string> SchemaTypeHierarchy { get; set; }

				// The lowercase JSON key here is the same string passed to the converter attribute
				// above, so the two must change together.
				[JsonProperty(PropertyName = "schemaType")]
				public string SchemaType { get; set; }

		}

		/// <summary>
		/// Declares only the datum label key of its own.
		/// </summary>
		public class Slab : Feature {

				[JsonProperty(PropertyName = "Datum Label")]
				public string DatumLabel { get; set; }

		}

}
