/*
 * Stand-in for the Highslide JS viewer, which no package registry serves. It holds only what the
 * gallery's index.html calls: the settings the page assigns, and hs.expand, which shows the
 * linked photo enlarged over the dimmed page with its caption and closes on a click.
 */
var hs = {
	graphicsDir: '',
	align: 'center',
	transitions: [],
	marginLeft: 0,
	marginRight: 0,
	marginTop: 0,
	marginBottom: 0,
	numberPosition: 'caption',
	lang: { number: 'Image %1 of %2' },
	outlineType: '',
	wrapperClassName: '',
	fadeInOut: false,
	dimmingOpacity: 0,

	// Returns false, so the browser stays on the page instead of following the link.
	expand: function (link) {
		var links = document.getElementsByTagName('a');
		var gallery = [];
		for (var i = 0; i < links.length; i++) {
			if (/(^| )highslide( |$)/.test(links[i].className)) gallery.push(links[i]);
		}
		var caption = link.nextElementSibling;
		while (caption && !/(^| )highslide-caption( |$)/.test(caption.className)) caption = caption.nextElementSibling;

		var dimming = document.createElement('div');
		dimming.className = 'highslide-dimming';
		dimming.style.opacity = hs.dimmingOpacity;

		var wrapper = document.createElement('div');
		wrapper.className = 'highslide-wrapper ' + hs.wrapperClassName;
		var image = document.createElement('img');
		image.className = 'highslide-image';
		image.src = link.href;
		image.style.maxWidth = (window.innerWidth - hs.marginLeft - hs.marginRight) + 'px';
		image.style.maxHeight = (window.innerHeight - hs.marginTop - hs.marginBottom) + 'px';
		var text = document.createElement('div');
		text.className = 'highslide-caption-shown';
		if (caption) {
			text.appendChild(document.createTextNode(caption.textContent.trim()));
			text.appendChild(document.createElement('br'));
		}
		text.appendChild(document.createTextNode(
			hs.lang.number.replace('%1', gallery.indexOf(link) + 1).replace('%2', gallery.length)));
		wrapper.appendChild(image);
		wrapper.appendChild(text);

		var close = function () {
			document.body.removeChild(dimming);
			document.body.removeChild(wrapper);
		};
		dimming.onclick = close;
		wrapper.onclick = close;
		document.body.appendChild(dimming);
		document.body.appendChild(wrapper);
		return false;
	}
};
